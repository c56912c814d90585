/*
 * Builds the four-button root of the main menu, with the buttons at one shared width and stacked
 * around the vertical middle. Start loads map 1 through SceneLookupManager. Intro, Options and
 * Credits enter their menus through the MenuManager, and each of those menus leaves again with its
 * own Back button.
 */
using UnityEngine;

/// <summary>
/// The root of the main menu. It enters the intro, options and credits menus by the MainMenuEnum
/// values that are their MenuIndex values.
/// </summary>
public class MainMenuMainMenu : AbstractMenu
{
    /// <summary>
    /// Gap between stacked buttons; it is also used to shift the first button up.
    /// </summary>
    public float spaceBetweenButtons = 10.0f;
    
    public override int MenuIndex
    {
        get
        {
            return (int) MainMenuEnum.MainMenu;
        }
    }

    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new ButtonMenuElement("Intro", this.IntroDelegate, MainMenuStyleManager.Instance.buttonStyle));

        this.m_MenuElements.Add(new ButtonMenuElement("Start", this.StartDelegate, MainMenuStyleManager.Instance.buttonStyle));
        
        this.m_MenuElements.Add(new ButtonMenuElement("Options", this.OptionsDelegate, MainMenuStyleManager.Instance.buttonStyle));
        
        this.m_MenuElements.Add(new ButtonMenuElement("Credits", this.CreditsDelegate, MainMenuStyleManager.Instance.buttonStyle));
    }

    protected override void LayoutMenuElements()
    {
        // Every button takes the largest width, and the step uses the largest height, so labels of
        // different sizes still line up evenly.
        float largestLabelWidth = 0.0f;
        float largestLabelHeight = 0.0f;

        foreach(AbstractMenuElement element in this.m_MenuElements)
        {
            Vector2 nextLabelSize = element.LabelSize;

            largestLabelWidth = Mathf.Max(largestLabelWidth, nextLabelSize.x);
            largestLabelHeight = Mathf.Max(largestLabelHeight, nextLabelSize.y);
        }

        Vector3 labelSize = new Vector3(largestLabelWidth, largestLabelHeight, 0.0f);

        foreach(AbstractMenuElement element in this.m_MenuElements)
        {
            element.SetLabelWidth(labelSize.x);
        }

        // With four 40-high buttons, a gap of 10 and a verticalResolution of 600, this is 300 - 80
        // - 20 = 200. The buttons sit at 200, 250, 300 and 350.
        float currentYPosition = (0.5f * this.MenuManager.verticalResolution) - (0.5f * this.m_MenuElements.Count * labelSize.y) - (0.5f * this.m_MenuElements.Count * spaceBetweenButtons);

        for(int menuElementIndex = 0; menuElementIndex < this.m_MenuElements.Count; menuElementIndex++)
        {
            this.m_MenuElements[menuElementIndex].CalculateRectangleWithYPosition(currentYPosition);

            currentYPosition += spaceBetweenButtons + labelSize.y;
        }
    }
    
    protected void StartDelegate()
    {
        SceneLookupManager.Instance.LoadMap(1);
    }
    
    protected void IntroDelegate()
    {
        // Entering by MainMenuEnum value works only while the target menu's MenuIndex returns that
        // same value.
        this.m_MenuManager.EnterMenu((int) MainMenuEnum.Intro);
    }
    
    protected void OptionsDelegate()
    {
        this.m_MenuManager.EnterMenu((int) MainMenuEnum.Options);
    }
    
    protected void CreditsDelegate()
    {
        this.m_MenuManager.EnterMenu((int) MainMenuEnum.Credits);
    }
}
