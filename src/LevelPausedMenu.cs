/*
 * Builds the five-button pause menu, with every button at the widest label's width, stacked around
 * the vertical middle. Continue, Restart Section and Restart Level set the level state to Run; the
 * two restarts then ask GameManager to reload a section or the whole level. Options enters the
 * options menu. Leave Level restores the time scale and loads the current map.
 */
using UnityEngine;

/// <summary>
/// The pause menu. Its MenuIndex is the index LevelMenuHandler enters for
/// LevelStateEnum.Paused.
/// </summary>
public class LevelPausedMenu : AbstractMenu
{
    /// <summary>
    /// Gap between buttons. The first button's y also subtracts half of Count times this gap.
    /// </summary>
    public float spaceBetweenButtons = 10.0f;
    
    public override int MenuIndex
    {
        get
        {
            return (int) LevelMenuEnum.Paused;
        }
    }

    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new ButtonMenuElement("Continue", this.ContinueDelegate, LevelMenuStyleManager.Instance.buttonStyle));
        
        this.m_MenuElements.Add(new ButtonMenuElement("Restart Section", this.RestartSectionDelegate, LevelMenuStyleManager.Instance.buttonStyle));

        this.m_MenuElements.Add(new ButtonMenuElement("Restart Level", this.RestartLevelDelegate, LevelMenuStyleManager.Instance.buttonStyle));
        
        this.m_MenuElements.Add(new ButtonMenuElement("Options", this.OptionsSelectionDelegate, LevelMenuStyleManager.Instance.buttonStyle));

        this.m_MenuElements.Add(new ButtonMenuElement("Leave Level", this.LeaveLevelDelegate, LevelMenuStyleManager.Instance.buttonStyle));
    }

    protected override void LayoutMenuElements()
    {
        // One shared width and height come from the largest label, so the five buttons look
        // uniform and step evenly.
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

        // With five 40-high buttons, a gap of 10 and a verticalResolution of 600, this is 300 -
        // 100 - 25 = 175, and the buttons follow at steps of 50 up to 375.
        float currentYPosition = (0.5f * this.MenuManager.verticalResolution) - (0.5f * this.m_MenuElements.Count * labelSize.y) - (0.5f * this.m_MenuElements.Count * spaceBetweenButtons);

        for(int menuElementIndex = 0; menuElementIndex < this.m_MenuElements.Count; menuElementIndex++)
        {
            this.m_MenuElements[menuElementIndex].CalculateRectangleWithYPosition(currentYPosition);

            currentYPosition += spaceBetweenButtons + labelSize.y;
        }
    }
    
    protected void ContinueDelegate()
    {
        LevelManager.Instance.LevelState = LevelStateEnum.Run;
    }

    protected void RestartSectionDelegate()
    {
        // Each restart sets Run before asking for the reload, the same order the failed and
        // finished menus use.
        LevelManager.Instance.LevelState = LevelStateEnum.Run;

        GameManager.Instance.ReloadLevelSection();
    }

    protected void RestartLevelDelegate()
    {
        LevelManager.Instance.LevelState = LevelStateEnum.Run;

        GameManager.Instance.ReloadLevel();
    }

    protected void OptionsSelectionDelegate()
    {
        // LevelOptionsMenu's Back button leaves that menu again.
        this.m_MenuManager.EnterMenu((int) LevelMenuEnum.Options);
    }

    protected void LeaveLevelDelegate()
    {
        // Time.timeScale carries over into the next scene, so it goes back to 1 before the map
        // loads.
        Time.timeScale = 1.0f;
        
        SceneLookupManager.Instance.LoadMap(CurrentLocationsStorage.CurrentMap);
    }
}
