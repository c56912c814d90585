/*
 * Builds the main-menu audio options: Sound and Music sliders from 0 to 1, a Mute toggle and a
 * Back button, all styled by MainMenuStyleManager. Each control's getter and setter pass straight
 * through to AbstractAudioVolumeManager.Instance. LayoutMenuElements addresses the elements by
 * fixed indexes 0 to 3, so adding, removing or reordering an element in CreateMenuElements means
 * changing the layout too.
 */
using UnityEngine;

/// <summary>
/// Audio options on the main menu. Its MenuIndex is the index MainMenuMainMenu enters.
/// </summary>
public class MainMenuOptionsMenu : AbstractMenu
{
    /// <summary>
    /// Gap between rows; the Back button gets twice this gap above it.
    /// </summary>
    public float verticalSpace = 10.0f;
    
    public override int MenuIndex
    {
        get
        {
            return (int) MainMenuEnum.Options;
        }
    }

    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new SliderMenuElement("Sound", 0.0f, 1.0f, this.SoundVolume, this.SetSoundVolume, MainMenuStyleManager.Instance.labelStyle, MainMenuStyleManager.Instance.sliderStyle, MainMenuStyleManager.Instance.sliderThumbStyle));

        this.m_MenuElements.Add(new SliderMenuElement("Music", 0.0f, 1.0f, this.MusicVolume, this.SetMusicVolume, MainMenuStyleManager.Instance.labelStyle, MainMenuStyleManager.Instance.sliderStyle, MainMenuStyleManager.Instance.sliderThumbStyle));
        
        this.m_MenuElements.Add(new ToggleMenuElement("Mute", this.IsMuted, this.SetIsMuted, MainMenuStyleManager.Instance.labelStyle, MainMenuStyleManager.Instance.toggleStyle));

        this.m_MenuElements.Add(new ButtonMenuElement("Back", this.BackSelection, MainMenuStyleManager.Instance.buttonStyle));
    }
    
    protected override void LayoutMenuElements()
    {
        // Only the two sliders and the toggle share one label width; the Back button is left at
        // its own width.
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
        
        // This adds up to Count gaps in total, which equals the one, one and two gaps spent
        // between the rows below, so the block stays centered.
        completeLabelHeight += ((this.m_MenuElements.Count - 1) * this.verticalSpace) + this.verticalSpace;

        // Example: heights 25, 25, 25 and 35 with a gap of 10 give 110 + 40 = 150. With a
        // verticalResolution of 600 the first row starts at 225, and the later rows at 260, 295
        // and 340.
        float currentYPosition = 0.5f * (this.MenuManager.verticalResolution - completeLabelHeight);

        this.m_MenuElements[0].CalculateRectangleWithYPosition(currentYPosition);
        
        currentYPosition += this.m_MenuElements[0].LabelSize.y + verticalSpace;
        
        this.m_MenuElements[1].CalculateRectangleWithYPosition(currentYPosition);
        
        currentYPosition += this.m_MenuElements[1].LabelSize.y + verticalSpace;
        
        // it was easier to adjust this x position afterwards within the code rather than within the editor
        this.m_MenuElements[2].XPosition = this.m_MenuElements[1].Rectangle.x;
        
        // This row's x comes from row 1's Rectangle, so row 1 must be calculated first.
        this.m_MenuElements[2].CalculateRectangleWithYPosition(currentYPosition);

        // The doubled gap separates the Back button from the controls.
        currentYPosition += this.m_MenuElements[2].LabelSize.y + (2.0f * verticalSpace);
        
        this.m_MenuElements[3].CalculateRectangleWithYPosition(currentYPosition);
    }
    
    protected void BackSelection()
    {
        this.m_MenuManager.LeaveMenu();
    }
    
    /// <summary>
    /// This and the following five methods are the callbacks the sliders and the toggle use to read
    /// and write the shared audio volume and mute state.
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
