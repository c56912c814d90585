/*
 * Builds the two-button menu shown after a level is failed. Both buttons get the widest label's
 * width and are stacked around the screen's vertical middle. Try Again reloads the level, and
 * Leave Level loads the current map. CreateMenuElements must fill m_MenuElements before
 * LayoutMenuElements reads their label sizes.
 */
using UnityEngine;

/// <summary>
/// The failed-level menu. Its MenuIndex is the index LevelMenuHandler enters for
/// LevelStateEnum.Failed.
/// </summary>
public class LevelFailedMenu : AbstractMenu
{
    /// <summary>
    /// Vertical gap in GUI units added after every button, including the last.
    /// </summary>
    public float spaceBetweenButtons = 10.0f;
    
    public override int MenuIndex
    {
        get
        {
            return (int) LevelMenuEnum.Failed;
        }
    }
    
    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new ButtonMenuElement("Try Again", this.RestartLevelDelegate, LevelMenuStyleManager.Instance.buttonStyle));

        this.m_MenuElements.Add(new ButtonMenuElement("Leave Level", this.LeaveLevelDelegate, LevelMenuStyleManager.Instance.buttonStyle));
    }
    
    protected override void LayoutMenuElements()
    {
        // The widest and tallest labels set one shared size, so every button has the same width
        // and the same vertical step.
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

        // Top of the stack is half the resolution minus half of Count times (height plus gap).
        // With a verticalResolution of 600, two 40-high buttons and a gap of 10, this is 300 - 40
        // - 10 = 250, so the buttons sit at 250 and 300.
        float currentYPosition = (0.5f * this.MenuManager.verticalResolution) - (0.5f * this.m_MenuElements.Count * labelSize.y) - (0.5f * this.m_MenuElements.Count * spaceBetweenButtons);

        for(int menuElementIndex = 0; menuElementIndex < this.m_MenuElements.Count; menuElementIndex++)
        {
            this.m_MenuElements[menuElementIndex].CalculateRectangleWithYPosition(currentYPosition);

            currentYPosition += spaceBetweenButtons + labelSize.y;
        }
    }
    
    protected void RestartLevelDelegate()
    {
        // The state goes back to Run before the reload is requested.
        LevelManager.Instance.LevelState = LevelStateEnum.Run;

        GameManager.Instance.ReloadLevel();
    }

    protected void LeaveLevelDelegate()
    {
        // Unity keeps Time.timeScale across scene loads, so it is reset to normal speed before the
        // map scene loads.
        Time.timeScale = 1.0f;
        
        SceneLookupManager.Instance.LoadMap(CurrentLocationsStorage.CurrentMap);
    }
}
