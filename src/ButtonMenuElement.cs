/*
 * A menu button that centres itself horizontally unless given an x, and tilts by the manager's
 * angle while focused. It runs its action on a mouse click, or when the menu reports Return on a
 * frame it has focus.
 */
using UnityEngine;

public class ButtonMenuElement : AbstractMenuElement
{
	protected ButtonAction m_ButtonAction;
	protected GUIStyle m_ButtonStyle;
	
	public ButtonMenuElement(string a_Text, ButtonAction a_ButtonAction, GUIStyle a_ButtonStyle)
	{
		m_Text = a_Text;
		m_ButtonAction = a_ButtonAction;
		m_ButtonStyle = a_ButtonStyle;
	}

	public override Vector2 LabelSize
	{
		get {
			// A zero vector means not measured yet; after that, the size from the style is cached.
			if (m_LabelSize == Vector2.zero)
			{
				m_LabelSize = m_ButtonStyle.CalcSize(new GUIContent(m_Text));
			}
			return m_LabelSize;
		}
	}
	
	public override void CalculateRectangleWithYPosition(float a_YPosition)
	{
		float xPosition;
		if (m_UseGivenXPosition)
		{
			xPosition = m_XPosition;
		}
		else
		{
			// Example: horizontalResolution 600 and width 120 give x = 240.
			xPosition = 0.5f * (MenuManager.horizontalResolution - LabelSize.x);
		}
		m_Rectangle = new Rect(xPosition, a_YPosition, LabelSize.x, LabelSize.y);
	}
	
	
	public override void OnGUI()
	{
		Matrix4x4 initialMatrix = GUI.matrix;
		
		if (IsFocused)
		{
			Vector3 pivot = new Vector3(Rectangle.x + 0.5f * Rectangle.width, Rectangle.y + 0.5f * Rectangle.height, 0.0f);
			// The centre is scaled by the GUI matrix so the rotation pivot lands on the button as
			// drawn.
			pivot = MenuManager.GUIMatrix.MultiplyVector(pivot);
			GUIUtility.RotateAroundPivot(MenuManager.Angle, new Vector2(pivot.x, pivot.y));
		}
		
		bool buttonResult = GUI.Button(Rectangle, m_Text, m_ButtonStyle);
		if (buttonResult || ((IsFocused) && (Menu.IsClicking)))
		{
			// The click is consumed first, so no other focused element acts on the same press this
			// frame.
			Menu.ClickingConsumed();
			MenuManager.PlaySelectedSound();
			m_ButtonAction();
		}
		
		
		// The matrix was changed only when focused, so it is restored only then.
		if (IsFocused)
		{
			GUI.matrix = initialMatrix;
		}
	}
}
