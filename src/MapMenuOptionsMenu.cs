/*
 * Builds the map-menu audio options: two 0-to-1 sliders, a mute toggle and a Back button, styled
 * by MapMenuStyleManager. The control callbacks read and write AbstractAudioVolumeManager.Instance
 * without any checks. LayoutMenuElements accesses elements 0 to 3 by position, so it depends on
 * CreateMenuElements adding exactly these four in this order. Back only leaves this menu through
 * the MenuManager.
 */
using UnityEngine;

/// <summary>
/// Audio options on the map menu. Its MenuIndex is the index MapMenuPausedMenu enters.
/// </summary>
public class MapMenuOptionsMenu : AbstractMenu
{
    /// <summary>
    /// Row gap in GUI units; the Back button is preceded by two of these.
    /// </summary>
    public float verticalSpace = 10.0f;
    
    public override int MenuIndex
    {
        get
        {
            return (int) MapMenuEnum.Options;
        }
    }
    
    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new SliderMenuElement("Sound", 0.0f, 1.0f, this.SoundVolume, this.SetSoundVolume, MapMenuStyleManager.Instance.labelStyle, MapMenuStyleManager.Instance.sliderStyle, MapMenuStyleManager.Instance.sliderThumbStyle));
        
        this.m_MenuElements.Add(new SliderMenuElement("Music", 0.0f, 1.0f, this.MusicVolume, this.SetMusicVolume, MapMenuStyleManager.Instance.labelStyle, MapMenuStyleManager.Instance.sliderStyle, MapMenuStyleManager.Instance.sliderThumbStyle));
        
        this.m_MenuElements.Add(new ToggleMenuElement("Mute", this.IsMuted, this.SetIsMuted, MapMenuStyleManager.Instance.labelStyle, MapMenuStyleManager.Instance.toggleStyle));
        
        this.m_MenuElements.Add(new ButtonMenuElement("Back", this.BackSelection, MapMenuStyleManager.Instance.buttonStyle));
    }
    
    protected override void LayoutMenuElements()
    {
        // The widest of the first three labels becomes their shared width, so the slider and
        // toggle controls start at one x; the Back button keeps its own.
        float firstLabelWidth = this.m_MenuElements[0].LabelSize.x;
        float secondLabelWidth = this.m_MenuElements[1].LabelSize.x;
        float thirdLabelWidth = this.m_MenuElements[2].LabelSize.x;
        
        float largestLabelWidth = Mathf.Max(firstLabelWidth, secondLabelWidth, thirdLabelWidth);
        
        this.m_MenuElements[0].SetLabelWidth(largestLabelWidth);
        this.m_MenuElements[1].SetLabelWidth(largestLabelWidth);
        this.m_MenuElements[2].SetLabelWidth(largestLabelWidth);
        
        float completeLabelHeight = 0.0f;
        
        foreach(AbstractMenuElement menuElement in this.m_MenuElements)
        {
            completeLabelHeight += menuElement.LabelSize.y;
        }
        
        // (Count - 1) gaps plus one equals Count gaps, the same as the single, single and double
        // gap used when placing the rows.
        completeLabelHeight += ((this.m_MenuElements.Count - 1) * this.verticalSpace) + this.verticalSpace;
        
        // Example: heights 20, 20, 20 and 40 with a gap of 10 give 100 + 40 = 140. On a
        // verticalResolution of 480 the rows sit at 170, 200, 230 and 270.
        float currentYPosition = 0.5f * (this.MenuManager.verticalResolution - completeLabelHeight);
        
        this.m_MenuElements[0].CalculateRectangleWithYPosition(currentYPosition);
        
        currentYPosition += this.m_MenuElements[0].LabelSize.y + verticalSpace;
        
        this.m_MenuElements[1].CalculateRectangleWithYPosition(currentYPosition);
        
        currentYPosition += this.m_MenuElements[1].LabelSize.y + verticalSpace;
        
        // it was easier to adjust this x position afterwards within the code rather than within the editor
        this.m_MenuElements[2].XPosition = this.m_MenuElements[1].Rectangle.x;
        
        // The x set just before this comes from row 1's Rectangle, which is only valid after row 1
        // has been calculated.
        this.m_MenuElements[2].CalculateRectangleWithYPosition(currentYPosition);
        
        // Two gaps here set the Back button apart from the three controls.
        currentYPosition += this.m_MenuElements[2].LabelSize.y + (2.0f * verticalSpace);
        
        this.m_MenuElements[3].CalculateRectangleWithYPosition(currentYPosition);
    }
    
    protected void BackSelection()
    {
        this.m_MenuManager.LeaveMenu();
    }
    
    /// <summary>
    /// This and the following five methods are the delegates the sliders and the toggle call to get
    /// and set the shared volume and mute values.
    /// </summary>
    protected float SoundVolume()
    {
        return AbstractAudioVolumeManager.Instance.SoundVolume;
    }

    protected void SetSoundVolume(float a_Volume)
    {
        AbstractAudioVolumeManager.Instance.SoundVolume = a_Volume;
    }
    
    protected float MusicVolume()
    {
        return AbstractAudioVolumeManager.Instance.MusicVolume;
    }
    
    protected void SetMusicVolume(float a_Volume)
    {
        AbstractAudioVolumeManager.Instance.MusicVolume = a_Volume;
    }
    
    protected bool IsMuted()
    {
        return AbstractAudioVolumeManager.Instance.IsMuted;
    }
    
    protected void SetIsMuted(bool a_IsMuted)
    {
        AbstractAudioVolumeManager.Instance.IsMuted = a_IsMuted;
    }
}
