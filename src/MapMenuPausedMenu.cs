/*
 * Builds the three buttons of the map pause menu and stacks them in a vertical column of
 * equal-width rows. Continue returns to map navigation, Options switches to the options menu
 * through the menu manager, and the last button loads the main menu.
 */
using UnityEngine;

/// <summary>
/// A concrete menu to be used when the map is paused
/// </summary>
public class MapMenuPausedMenu : AbstractMenu
{
	public float spaceBetweenButtons = 10.0f;
	
	#region implementation of abstract methods
	
	public override int MenuIndex
	{
		get
		{
			return (int) MapMenuEnum.Paused;
		}
	}
	
	protected override void CreateMenuElements()
	{
		m_MenuElements.Add(new ButtonMenuElement("Continue", ContinueDelegate, MapMenuStyleManager.Instance.buttonStyle));
		m_MenuElements.Add(new ButtonMenuElement("Options", OptionsDelegate, MapMenuStyleManager.Instance.buttonStyle));
		m_MenuElements.Add(new ButtonMenuElement("Back to Main Menu", BackToMainMenuDelegate, MapMenuStyleManager.Instance.buttonStyle));
	}
	
	protected override void LayoutMenuElements()
	{
		// Every button is sized by the widest and tallest label, so all rows share one width and
		// one height.
		float l_MaximumLabelWidth = 0.0f;
		float l_MaximumLabelHeight = 0.0f;
		foreach(AbstractMenuElement l_MenuElement in m_MenuElements)
		{
			Vector2 l_LabelSize = l_MenuElement.LabelSize;
			l_MaximumLabelWidth = Mathf.Max(l_MaximumLabelWidth, l_LabelSize.x);
			l_MaximumLabelHeight = Mathf.Max(l_MaximumLabelHeight, l_LabelSize.y);
		}
		Vector3 l_MaximumLabelRectangle = new Vector3(l_MaximumLabelWidth, l_MaximumLabelHeight, 0.0f);

		foreach(AbstractMenuElement l_MenuElement in m_MenuElements)
		{
			l_MenuElement.SetLabelWidth(l_MaximumLabelRectangle.x);
		}
		
		// The start Y is half the resolution minus half of count times (height plus gap). With
		// resolution 600, height 40 and gap 10, three buttons sit at 225, 275 and 325.
		float l_YPosition =     0.5f * MenuManager.verticalResolution - 
								0.5f * m_MenuElements.Count * l_MaximumLabelRectangle.y - 
								0.5f * m_MenuElements.Count * spaceBetweenButtons;
		for(int i = 0; i < m_MenuElements.Count; ++i)
		{
			m_MenuElements[i].CalculateRectangleWithYPosition(l_YPosition);
			l_YPosition += spaceBetweenButtons + l_MaximumLabelRectangle.y;
		}
	}
	
	#endregion
	
	#region delegate methods
	
	protected void ContinueDelegate()
	{
		MapManager.Instance.MapState = MapState.MapNavigation;
	}
	
	protected void OptionsDelegate()
	{
		m_MenuManager.EnterMenu((int) MapMenuEnum.Options);
	}
	
	protected void BackToMainMenuDelegate()
	{
		// Load the title screen.
		SceneLookupManager.Instance.LoadMainMenu();
	}
	
	#endregion
}
