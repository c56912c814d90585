/*
 * Base for one menu page: it holds a list of elements, tracks which one has focus, and turns
 * keyboard, mouse and left/right input into focus changes, a one-frame clicking flag and
 * per-element horizontal input. Start finds the MenuManager on the same GameObject, lets the
 * subclass create its elements, links each element back to this menu, then lets the subclass lay
 * them out. OnGUI draws every element under the manager's scaling matrix, moves focus to an
 * element under a moved mouse, then draws any extra GUI. Elements read IsClicking and call
 * ClickingConsumed so one press acts only once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class AbstractMenu : MonoBehaviour
{
	public abstract int MenuIndex {get;}
	protected List<AbstractMenuElement> m_MenuElements = new List<AbstractMenuElement>();
	
	protected MenuManager m_MenuManager;
	
	protected int m_FocusedControlIndex;
	protected Vector3 m_LastMousePosition;
	protected bool m_MouseMoved;
	protected bool m_IsClicking;
	
	public MenuManager MenuManager {get {return m_MenuManager;}}
	public bool IsClicking {get {return m_IsClicking;}}
	
	/// <summary>
	/// Moves focus back to the first element; this needs at least one element, because index 0 is
	/// always touched.
	/// </summary>
	public void ClearFocusedControlIndex()
	{
		m_MenuElements[m_FocusedControlIndex].IsFocused = false;
		m_FocusedControlIndex = 0;
		m_MenuElements[m_FocusedControlIndex].IsFocused = true;
	}
	
	public void ClickingConsumed()
	{
		m_IsClicking = false;
	}
	
	/// <summary>
	/// Wraps indexes that fall off either end. With 3 elements, -1 becomes 2 and 3 becomes 0. The
	/// sound plays only on a real change, and that call also restarts the manager's tilt animation.
	/// </summary>
	protected void ChangeFocusedControlIndex(int a_Index)
	{
		int i = a_Index;
		if (i < 0)
		{
			i = m_MenuElements.Count - 1;
		}
		else if (i > m_MenuElements.Count - 1)
		{
			i = 0;
		}
		if (m_FocusedControlIndex != i)
		{
			m_MenuElements[m_FocusedControlIndex].IsFocused = false;
			m_MenuElements[i].IsFocused = true;
			m_FocusedControlIndex = i;
			m_MenuManager.PlayFocusChangedSound();
		}
	}
	
	
	/// <summary>
	/// Each element's Menu must be set before layout, because layout reaches MenuManager through
	/// it.
	/// </summary>
	protected void Start()
	{
		m_MenuManager = GetComponent<MenuManager>();
		
		CreateMenuElements();
		foreach (AbstractMenuElement menuElement in m_MenuElements)
		{
			menuElement.Menu = this;
		}
		
		LayoutMenuElements();
	}
	
	protected abstract void CreateMenuElements();
	protected abstract void LayoutMenuElements();
	
	protected virtual void Update()
	{
		// keyboard support...
		if (Input.GetButtonDown("Down")) {
			ChangeFocusedControlIndex(m_FocusedControlIndex + 1);
		}
		if (Input.GetButtonDown("Up"))
		{
			ChangeFocusedControlIndex(m_FocusedControlIndex - 1);
		}
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			{
				ChangeFocusedControlIndex(m_FocusedControlIndex - 1);
			}
			else
			{
				ChangeFocusedControlIndex(m_FocusedControlIndex + 1);
			}
		}
		// The flag is rewritten every frame, so it is true only on the frame Return or Enter goes
		// down.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			m_IsClicking = true;
		}
		else
		{
			m_IsClicking = false;
		}
		
		
		// mouse support...
		Vector3 mousePosition = Input.mousePosition;
		// OnGUI reads this flag, so hovering takes focus only when the mouse actually moves, and
		// keyboard focus survives a still mouse.
		if (mousePosition != m_LastMousePosition)
		{
			m_LastMousePosition = mousePosition;
			m_MouseMoved = true;
		}
		else
		{
			m_MouseMoved = false;
		}
		
		
		// Ends as -1, 0 or +1; holding both directions cancels to 0.
		float horizontalInput = 0.0f;
		if (Input.GetButton("Left"))
		{
			horizontalInput--;
		}
		if (Input.GetButton("Right"))
		{
			horizontalInput++;
		}
		foreach (AbstractMenuElement menuElement in m_MenuElements)
		{
			menuElement.HorizontalInput(horizontalInput);
		}
	}
	
	protected void OnGUI()
	{
		Matrix4x4 initialMatrix = GUI.matrix;
		GUI.matrix = m_MenuManager.GUIMatrix;
		GUI.depth = MenuManager.guiDepth;
		
		for (int i = 0; i < m_MenuElements.Count; ++i)
		{
			AbstractMenuElement menuElement = m_MenuElements[i];
			// Each element's text doubles as its GUI control name, which FocusControl below uses
			// to find it.
			GUI.SetNextControlName(menuElement.Text);
			menuElement.OnGUI();
			
			if (m_MouseMoved)
			{
				if (menuElement.Rectangle.Contains(Event.current.mousePosition))
				{
					ChangeFocusedControlIndex(i);
				}
			}
		}
		
		
		DrawAdditionalGUI();
		
		// Gives Unity's keyboard focus to the focused element by the name set above.
		GUI.FocusControl(m_MenuElements[m_FocusedControlIndex].Text);
		GUI.matrix = initialMatrix;
	}
	
	protected virtual void DrawAdditionalGUI()
	{
	}
		
	/// <summary>
	/// Records the mouse position on enable so the first Update does not count a stale position as
	/// movement.
	/// </summary>
	protected virtual void OnEnable()
	{
		m_LastMousePosition = Input.mousePosition;
	}

}
