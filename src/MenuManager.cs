/*
 * Coordinates the menus on its GameObject. Start indexes every AbstractMenu component by
 * MenuIndex, disables them all, and requires an entry menu with index 0. Menus then live on a
 * stack where only the top one is enabled: entering pushes a menu and leaving pops it and
 * re-enables the one beneath. The manager also supplies a matrix scaling a fixed virtual
 * resolution to the screen, plays move and select sounds, and drives an oscillating angle that
 * tilts the focused element. That angle is advanced with real time, so it keeps moving when
 * Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
	public bool showMenuOnStart = false;
	
	
#region fields
	protected Dictionary<int, AbstractMenu> m_MenuLookup = new Dictionary<int, AbstractMenu>();
	protected List<AbstractMenu> m_MenuStack = new List<AbstractMenu>();
	
	/// <summary>
	/// This is the virtual canvas that menus lay out in; GUIMatrix stretches it to the real screen.
	/// </summary>
	public float horizontalResolution = 600.0f;	// 4:3
	public float verticalResolution = 450.0f;	// 4:3
	protected float m_InverseHorizontalResolution;
	protected float m_InverseVerticalResolution;
	
	public int guiDepth = 100;
	
	// sound stuff...
	protected AudioSource m_AudioSource;
	public AudioClip moveSound;
	public AudioClip selectSound;
	
	// transition stuff...
	protected TransitionDelegate m_TransitionDelegate;
	public TransitionEnum transition = TransitionEnum.SmoothInOut;
	public float maxAngle = 5.0f;
	public float transitionTime = 0.3f;
	protected float m_InverseTransitionTime;
	
	protected bool m_Up;
	protected float m_Value;
	protected float m_Angle;
	
	protected float m_LastUpdateTime;
	protected float m_DeltaTime;
	
#endregion
	
#region accessors
	public float Angle {get {return m_Angle;}}
	public float DeltaTime {get {return m_DeltaTime;}}
	
	public Matrix4x4 GUIMatrix
	{
		get {
			Matrix4x4 ret;
			// Example: a 1200x900 screen with the default 600x450 gives a scale of 2 on both axes.
			float xScale = Screen.width * m_InverseHorizontalResolution;
			float yScale = Screen.height * m_InverseVerticalResolution;

			ret = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(xScale, yScale, 1.0f));
			return ret;
		}
	}
#endregion
	
	
	protected void Awake()
	{
		m_InverseHorizontalResolution = 1.0f / horizontalResolution;
		m_InverseVerticalResolution = 1.0f / verticalResolution;
	}
	
	protected void Start()
	{
		// The inverse and the easing delegate are fixed here, so later changes to transitionTime
		// or transition have no effect.
		m_InverseTransitionTime = 1.0f / transitionTime;
		m_TransitionDelegate = Transition.GetTransitionDelegate(transition);
		
		m_LastUpdateTime = Time.realtimeSinceStartup;

		
		foreach (AbstractMenu menu in GetComponents<AbstractMenu>())
		{
			// Dictionary.Add throws if two menus share a MenuIndex.
			m_MenuLookup.Add(menu.MenuIndex, menu);
			menu.enabled = false;
		}
		
		if (!m_MenuLookup.ContainsKey(0) || m_MenuLookup[0] == null)
		{
			Debug.LogError("There is no menu with a 'MenuIndex' of 0! This one is needed as entry point!");
		}
		
		
		m_AudioSource = GetComponent<AudioSource>();
		if (m_AudioSource == null)
		{
			m_AudioSource = gameObject.AddComponent<AudioSource>();
		}
		// Loop and play-on-awake are turned off so the source only plays the one-shot clips.
		m_AudioSource.loop = false;
		m_AudioSource.playOnAwake = false;
		
		// Makes sure an AudioVolumeController is present on this GameObject.
		if (GetComponent<AudioVolumeController>() == null)
		{
			gameObject.AddComponent<AudioVolumeController>();
		}
		
		
		if (showMenuOnStart)
		{
			StartMenu();
		}
	}
	
	
	
	protected void HideAllMenus()
	{
		foreach (AbstractMenu menu in m_MenuLookup.Values)
		{
			menu.enabled = false;
		}
	}
	
	public void StartMenu()
	{
		EnterMenu(0);
	}
	
	public void LeaveAllMenus()
	{
		m_MenuStack.Clear();
		foreach (AbstractMenu menu in m_MenuLookup.Values)
		{
			menu.enabled = false;
			// Resetting focus requires each menu to have at least one element.
			menu.ClearFocusedControlIndex();
		}
	}
	
	public void EnterMenu(int a_MenuEnumValue)
	{
		// The previous top is only disabled, not removed, so LeaveMenu can return to it.
		if (m_MenuStack.Count > 0)
		{
			AbstractMenu oldMenu = m_MenuStack[m_MenuStack.Count - 1];
			oldMenu.enabled = false;
		}
		// An index with no registered menu throws KeyNotFoundException.
		AbstractMenu newMenu = m_MenuLookup[a_MenuEnumValue];
		m_MenuStack.Add(newMenu);
		newMenu.ClearFocusedControlIndex();
		newMenu.enabled = true;
	}
	
	public void LeaveMenu()
	{
		// Requires a non-empty stack; the top entry is the one removed.
		AbstractMenu menu = m_MenuStack[m_MenuStack.Count - 1];
		m_MenuStack.Remove(menu);
		menu.enabled = false;
		menu.ClearFocusedControlIndex();
		// and activate the one lower in the stack
		if (m_MenuStack.Count > 0)
		{
			m_MenuStack[m_MenuStack.Count - 1].enabled = true;
		}
	}
	
	
	// sound...
	public void PlaySelectedSound()
	{
		m_AudioSource.PlayOneShot(selectSound);
	}
	public void PlayFocusChangedSound()
	{
		m_AudioSource.PlayOneShot(moveSound);
		// Restarts the tilt from the midpoint of its range, rising.
		m_Value = 0.5f;
		m_Up = true;
	}
	
	protected void Update()
	{
		// calculate delta
		m_DeltaTime = Time.realtimeSinceStartup - m_LastUpdateTime;
		
		
		// update transition value
		if (m_Up)
		{
			// With transitionTime 0.3 the value moves about 3.3 per second, so it rises from 0.5
			// past 1 in about 0.15 s, then falls to 0 in about 0.3 s. It can overshoot either
			// bound by one frame's step.
			m_Value += m_DeltaTime * m_InverseTransitionTime;
			if (m_Value > 1.0f)
			{
				m_Up = false;
			}
		}
		else
		{
			m_Value -= m_DeltaTime * m_InverseTransitionTime;
			if (m_Value < 0.0f)
			{
				m_Up = true;
			}
		}
		
		// get angle...
		m_Angle = m_TransitionDelegate(-maxAngle, maxAngle, m_Value);
		
		// The timestamp is taken after the work, so the next frame's delta covers the full gap.
		m_LastUpdateTime = Time.realtimeSinceStartup;
	}
}
