/*
 * Menu entry that pairs a text label with a horizontal slider. The slider's value lives elsewhere
 * and is read and written through delegates on each GUI pass. Layout places the label and a
 * fixed-width slider in one row, centred unless an x is given. Only the label tilts while focused.
 * Left/right input moves the value, using real-time delta, when the entry has focus.
 */
using UnityEngine;


public class SliderMenuElement : AbstractMenuElement
{

	protected float m_LeftValue;
	protected float m_RightValue;
	
	protected GetFloat m_GetSliderValueDelegate;
	protected SetFloat m_SetSliderValueDelegate;
	
	protected Rect m_LabelRectangle;
	protected Rect m_SliderRectangle;
	
	protected GUIStyle m_LabelStyle;
	protected GUIStyle m_SliderStyle;
	protected GUIStyle m_SliderThumbStyle;
	
	public float horizontalSpace = 20.0f;
	public float sliderWidth = 200.0f;
	
	public SliderMenuElement(string a_Text, float a_LeftValue, float a_RightValue, GetFloat a_GetSliderValueDelegate, SetFloat a_SetSliderValueDelegate, GUIStyle a_LabelStyle, GUIStyle a_SliderStyle, GUIStyle a_SliderThumbStyle)
	{
		m_Text = a_Text;
		m_LeftValue = a_LeftValue;
		m_RightValue = a_RightValue;
		m_GetSliderValueDelegate = a_GetSliderValueDelegate;
		m_SetSliderValueDelegate = a_SetSliderValueDelegate;
		m_LabelStyle = a_LabelStyle;
		m_SliderStyle = a_SliderStyle;
		m_SliderThumbStyle = a_SliderThumbStyle;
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
		// Example: label 80 + space 20 + slider 200 = 300 wide, centred at (600 - 300) / 2 = 150,
		// with the slider starting at x = 250.
		float width = LabelSize.x + horizontalSpace + sliderWidth;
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
		m_SliderRectangle = new Rect(m_Rectangle.x + LabelSize.x + horizontalSpace, 
									m_Rectangle.y, 
									sliderWidth, 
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
		
		// The matrix is restored before the slider is drawn, so the slider stays upright.
		if (IsFocused)
		{
			GUI.matrix = initialMatrix;
		}
		
		// The slider's result goes back through the setter on every GUI event, even when nothing
		// changed.
		m_SetSliderValueDelegate(GUI.HorizontalSlider (m_SliderRectangle, m_GetSliderValueDelegate(), m_LeftValue, m_RightValue, m_SliderStyle, m_SliderThumbStyle));
	}
	
	public override void HorizontalInput(float a_HorizontalInput)
	{
		if (IsFocused)
		{
			// The value moves one unit per second of real time, so a 0 to 1 range takes one second
			// to sweep; the result is then clamped to the range.
			float value = m_GetSliderValueDelegate() + MenuManager.DeltaTime * a_HorizontalInput;
			if (value > m_RightValue)
			{
				value = m_RightValue;
			}
			else if (value < m_LeftValue)
			{
				value = m_LeftValue;
			}
			m_SetSliderValueDelegate(value);
		}
	}
	
}
