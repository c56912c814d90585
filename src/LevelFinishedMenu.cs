/*
 * Builds the two-button menu shown when a level is finished, with the same layout as the failed
 * menu. Try Again sets the state to Run and reloads the level. Leave Level restores the time scale
 * and loads the current map. Elements are created once in CreateMenuElements, and
 * LayoutMenuElements then sizes and places them from their label sizes.
 */
using UnityEngine;

/// <summary>
/// The finished-level menu. Its MenuIndex is the index LevelMenuHandler enters for
/// LevelStateEnum.Finished.
/// </summary>
public class LevelFinishedMenu : AbstractMenu
{
    /// <summary>
    /// Gap in GUI units between stacked buttons; it is also counted once per button when the first
    /// y is computed.
    /// </summary>
    public float spaceBetweenButtons = 10.0f;
    
    public override int MenuIndex
    {
        get
        {
            return (int) LevelMenuEnum.Finished;
        }
    }
    
    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new ButtonMenuElement("Try Again", this.RestartLevelDelegate, LevelMenuStyleManager.Instance.buttonStyle));
        
        this.m_MenuElements.Add(new ButtonMenuElement("Leave Level", this.LeaveLevelDelegate, LevelMenuStyleManager.Instance.buttonStyle));
    }
    
    protected override void LayoutMenuElements()
    {
        // Both maxima start at 0 and grow over all elements, so the tallest label sets the step
        // and the widest sets every button's width.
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
        
        // Example: verticalResolution 600, two buttons 50 high and a gap of 10 give 300 - 50 - 10
        // = 240, so the buttons start at 240 and 300.
        float currentYPosition = (0.5f * this.MenuManager.verticalResolution) - (0.5f * this.m_MenuElements.Count * labelSize.y) - (0.5f * this.m_MenuElements.Count * spaceBetweenButtons);
        
        for(int menuElementIndex = 0; menuElementIndex < this.m_MenuElements.Count; menuElementIndex++)
        {
            this.m_MenuElements[menuElementIndex].CalculateRectangleWithYPosition(currentYPosition);
            
            // Each step moves down one shared height plus one gap, whatever the button's own label
            // height.
            currentYPosition += spaceBetweenButtons + labelSize.y;
        }
    }
    
    protected void RestartLevelDelegate()
    {
        LevelManager.Instance.LevelState = LevelStateEnum.Run;

        GameManager.Instance.ReloadLevel();
    }

    protected void LeaveLevelDelegate()
    {
        // Time scale persists into the next scene, so it is set back to 1 before the map loads.
        Time.timeScale = 1.0f;
        
        SceneLookupManager.Instance.LoadMap(CurrentLocationsStorage.CurrentMap);
    }
}
