/*
 * Menu entry that pairs a text label with a toggle box bound to an outside bool through delegates.
 * The label tilts while focused. The value flips on a mouse toggle, or on Return while the entry
 * is focused, and either way plays the select sound.
 */
using UnityEngine;

public class ToggleMenuElement : AbstractMenuElement
{

	protected GetBool m_GetToggleValueDelegate;
	protected SetBool m_SetToggleValueDelegate;
	
	protected Rect m_LabelRectangle;
	protected Rect m_ToggleRectangle;
	
	protected GUIStyle m_LabelStyle;
	protected GUIStyle m_ToggleStyle;
	
	public float horizontalSpace = 20.0f;
	public float toggleSize = 50.0f;
	
	public ToggleMenuElement(string a_Text, GetBool a_GetToggleValueDelegate, SetBool a_SetToggleValueDelegate, GUIStyle a_LabelStyle, GUIStyle a_ToggleStyle)
	{
		m_Text = a_Text;
		m_GetToggleValueDelegate = a_GetToggleValueDelegate;
		m_SetToggleValueDelegate = a_SetToggleValueDelegate;
		m_LabelStyle = a_LabelStyle;
		m_ToggleStyle = a_ToggleStyle;
	}

	public override Vector2 LabelSize
	{
		get {
			if (m_LabelSize == Vector2.zero)
			{
				m_LabelSize = m_LabelStyle.CalcSize(new GUIContent(m_Text));
			}
			return m_LabelSize;
		}
	}
	
	public override void CalculateRectangleWithYPosition(float a_YPosition)
	{
		// Example: label 80 + space 20 + toggle 50 = 150 wide, centred at (600 - 150) / 2 = 225.
		float width = LabelSize.x + horizontalSpace + toggleSize;
		float xPosition;
		if (m_UseGivenXPosition)
		{
			xPosition = m_XPosition;
		}
		else
		{
			xPosition = 0.5f * (MenuManager.horizontalResolution - width);
		}
		m_Rectangle = new Rect(xPosition, a_YPosition, width, LabelSize.y);
		m_LabelRectangle = new Rect(m_Rectangle.x, 
									m_Rectangle.y, 
									LabelSize.x, 
									m_Rectangle.height);
		m_ToggleRectangle = new Rect(m_Rectangle.x + LabelSize.x + horizontalSpace, 
									m_Rectangle.y, 
									toggleSize, 
									m_Rectangle.height);
	}
	
	
	public override void OnGUI()
	{
		Matrix4x4 initialMatrix = GUI.matrix;
		
		if (IsFocused)
		{
			Vector3 pivot = new Vector3(m_LabelRectangle.x + 0.5f * m_LabelRectangle.width, m_LabelRectangle.y + 0.5f*m_LabelRectangle.height, 0.0f);
			pivot = MenuManager.GUIMatrix.MultiplyVector(pivot);
			GUIUtility.RotateAroundPivot(MenuManager.Angle, new Vector2(pivot.x, pivot.y));
		}
		
		GUI.Label(m_LabelRectangle, m_Text, m_LabelStyle);
		
		if (IsFocused)
		{
			GUI.matrix = initialMatrix;
		}
		
		// The toggle has empty content because the label is drawn separately; its result is only
		// compared, never stored directly.
		bool toggleValue = GUI.Toggle(m_ToggleRectangle, m_GetToggleValueDelegate(), new GUIContent() , m_ToggleStyle);
		
		// A mouse click shows up as a mismatch with the stored value; since that value has not
		// changed yet, flipping it below gives the same result as the click.
		bool toggledOnMouse = (toggleValue != m_GetToggleValueDelegate());
		if ((toggledOnMouse) || ((IsFocused) && (Menu.IsClicking)))
		{
			Menu.ClickingConsumed();
			MenuManager.PlaySelectedSound();
			
			m_SetToggleValueDelegate(!m_GetToggleValueDelegate());
		}
	}
	
	
}
