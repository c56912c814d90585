/*
 * Shows details of the map location the egg is resting on: feather states, collected cherries out
 * of numberOfCherriesPerLevel, and best time. It blanks them while the egg moves, when it has no
 * location, or when it rests on a Locked or Unlocked location. Update redraws only when the
 * location changes, tracked in m_CurrentLocation. Separately, it shows the description text every
 * frame, but only in the MapNavigation state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the statistics of the map location the egg rests on, and the description while the map is
/// in MapNavigation.
/// </summary>
public class MapGUI : MonoBehaviour
{
    public MapEgg mapEgg;
    
    public List<FeatherGUI> feathers;

    public TextMesh collectedText;
    public TextMesh timeText;
    
    public MeshRenderer cherry;

    public MeshRenderer descriptionBackground;
    
    public TextMesh descriptionTextMesh;
    
    /// <summary>
    /// Denominator shown in the collected text; it is not read from the location's statistics.
    /// </summary>
    public int numberOfCherriesPerLevel = 100;
    
    protected string descriptionText;
    
    protected ChuckMapLocation m_CurrentLocation;

    protected void Start()
    {
        // The text mesh's initial text is cached so it can be restored after being blanked outside
        // MapNavigation.
        descriptionText = descriptionTextMesh.text;
    }

    protected void Update()
    {
        if(mapEgg.IsMoving || mapEgg.CurrentChuckLocation == null)
        {
            if(m_CurrentLocation != null)
            {
                // Clearing this on leaving means that arriving again, even at the same location,
                // counts as a change and redraws.
                m_CurrentLocation = null;

                HideAll();
            }
        }
        else
        {
            // Work is done only on a change, so the texts and feathers are not rewritten every
            // frame.
            if(m_CurrentLocation != mapEgg.CurrentChuckLocation)
            {
                m_CurrentLocation = mapEgg.CurrentChuckLocation;

                if(m_CurrentLocation.LevelStatistics.LevelStatus == MapLocationStatusEnum.Locked || m_CurrentLocation.LevelStatistics.LevelStatus == MapLocationStatusEnum.Unlocked)
                {
                    HideAll();
                }
                else
                {
                    UpdateGUI();
                }
            }
        }
        
        if(MapManager.Instance.MapState == MapState.MapNavigation)
        {
            descriptionBackground.enabled = true;

            descriptionTextMesh.text = descriptionText;
        }
        else
        {
            descriptionBackground.enabled = false;

            descriptionTextMesh.text = string.Empty;
        }
    }

    protected void HideAll()
    {
        foreach(FeatherGUI feather in feathers)
        {
            feather.State = FeatherState.JustCollectedInLevel;
        }
        
        collectedText.text = string.Empty;
        timeText.text = string.Empty;
        
        cherry.enabled = false;
    }

    protected void UpdateGUI()
    {
        foreach(FeatherGUI feather in feathers)
        {
            if(m_CurrentLocation.LevelStatistics.IsFeatherAlreadyCollected(feather.featherIndex))
            {
                feather.State = FeatherState.NeverCollected;
            }
            else
            {
                feather.State = FeatherState.PreviouslyCollected;
            }
        }
        
        cherry.enabled = true;
        // E.g. "37 / 100" with the default of 100 per level.
        collectedText.text = m_CurrentLocation.LevelStatistics.NumberOfCollectedCherries + " / " + numberOfCherriesPerLevel;
        
        // A BestTime of exactly 0 writes nothing, so timeText keeps its previous text.
        if(m_CurrentLocation.LevelStatistics.BestTime != 0f)
        {
            timeText.text = m_CurrentLocation.LevelStatistics.BestTime.ToString("0.0");
        }
    }
}
