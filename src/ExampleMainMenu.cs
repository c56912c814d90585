/*
 * Main menu page with Start, Options and Credits buttons. They share one width and are stacked
 * with equal spacing, centred on the virtual screen height. Choosing Options pushes the options
 * menu onto the manager's stack.
 */
using UnityEngine;

public class ExampleMainMenu : AbstractMenu
{
	override public int MenuIndex {get {return (int) ExampleMenuEnum.MainMenu;}}
	
	public float spaceBetweenButtons = 10.0f;
	
	protected override void CreateMenuElements()
	{
		m_MenuElements.Add(new ButtonMenuElement("Start", new ButtonAction(StartSelection), ExampleMenuStyleManager.Instance.buttonStyle));
		m_MenuElements.Add(new ButtonMenuElement("Options", new ButtonAction(OptionsSelection), ExampleMenuStyleManager.Instance.buttonStyle));
		m_MenuElements.Add(new ButtonMenuElement("Credits", new ButtonAction(CreditsSelection), ExampleMenuStyleManager.Instance.buttonStyle));
	}
	
	protected override void LayoutMenuElements()
	{
		// first: find out max row height and column widths
		float maxElementWidth = 0.0f;
		float maxElementHeight = 0.0f;
		
		// First pass: find the widest and tallest label so every button can use the same size.
		foreach (AbstractMenuElement menuElement in m_MenuElements)
		{
			Vector2 size = menuElement.LabelSize;
			maxElementWidth = Mathf.Max(maxElementWidth, size.x);
			maxElementHeight = Mathf.Max(maxElementHeight, size.y);
		}
		Vector3 maxElementSize = new Vector3(maxElementWidth, maxElementHeight, 0.0f);
		
		// update all menuElements
		foreach (AbstractMenuElement menuElement in m_MenuElements)
		{
			// Giving all buttons the widest width makes them line up as one column.
			menuElement.SetLabelWidth(maxElementSize.x);
		}
		
		// now position the menuElements
		float yPosition = 0.5f * MenuManager.verticalResolution
			- 0.5f * m_MenuElements.Count * maxElementSize.y
			- 0.5f * m_MenuElements.Count * spaceBetweenButtons;
		// Example: verticalResolution 450, 3 buttons 40 high, space 10 gives a start of 225 - 60 -
		// 15 = 150, then y = 150, 200, 250.
		for (int i = 0; i < m_MenuElements.Count; ++i)
		{
			m_MenuElements[i].CalculateRectangleWithYPosition(yPosition);
			yPosition += spaceBetweenButtons + maxElementSize.y;
		}
	}
	
	
	
	// button actions
	protected void StartSelection()
	{
	}
	
	protected void OptionsSelection()
	{
		m_MenuManager.EnterMenu((int) ExampleMenuEnum.Options);
	}
	
	protected void CreditsSelection()
	{
	}
}
