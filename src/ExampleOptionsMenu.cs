/*
 * Options page with sound and music sliders, a mute toggle and a Back button that pops this menu
 * off the manager's stack. The slider and toggle read and write this component's fields through
 * delegates. Layout gives the three labelled controls one shared label width and centres the whole
 * block vertically. The toggle is left-aligned with the music slider.
 */
using UnityEngine;


public class ExampleOptionsMenu : AbstractMenu
{
	override public int MenuIndex {get {return (int) ExampleMenuEnum.Options;}}
	
	public float verticalSpace = 10.0f;
	
	protected float m_SoundVolume;
	protected float m_MusicVolume;
	protected bool m_IsMuted;

	protected override void CreateMenuElements()
	{
		m_MenuElements.Add(new SliderMenuElement("Sound", 0.0f, 1.0f, new GetFloat(SoundVolume), new SetFloat(SetSoundVolume), ExampleMenuStyleManager.Instance.labelStyle, ExampleMenuStyleManager.Instance.sliderStyle, ExampleMenuStyleManager.Instance.sliderThumbStyle));
		m_MenuElements.Add(new SliderMenuElement("Music", 0.0f, 1.0f, new GetFloat(MusicVolume), new SetFloat(SetMusicVolume), ExampleMenuStyleManager.Instance.labelStyle, ExampleMenuStyleManager.Instance.sliderStyle, ExampleMenuStyleManager.Instance.sliderThumbStyle));
		m_MenuElements.Add(new ToggleMenuElement("Mute", new GetBool(IsMuted), new SetBool(SetIsMuted), ExampleMenuStyleManager.Instance.labelStyle, ExampleMenuStyleManager.Instance.toggleStyle));
		m_MenuElements.Add(new ButtonMenuElement("Back", new ButtonAction(BackSelection), ExampleMenuStyleManager.Instance.buttonStyle));
	}
	
	protected override void LayoutMenuElements()
	{
		// Indexes 0 to 2 are the labelled controls in creation order; index 3 is Back, whose width
		// is left alone.
		float soundLabelWidth = m_MenuElements[0].LabelSize.x;
		float musicLabelWidth = m_MenuElements[1].LabelSize.x;
		float muteLabelWidth = m_MenuElements[2].LabelSize.x;
		float maxLabelWidth = Mathf.Max(soundLabelWidth, musicLabelWidth, muteLabelWidth);
		
		// update all menuElements
		m_MenuElements[0].SetLabelWidth(maxLabelWidth);
		m_MenuElements[1].SetLabelWidth(maxLabelWidth);
		m_MenuElements[2].SetLabelWidth(maxLabelWidth);
		
		float maxTotalElementHeight = 0.0f;
		foreach (AbstractMenuElement menuElement in m_MenuElements)
		{
			maxTotalElementHeight += menuElement.LabelSize.y;
		}

		// Count-1 gaps plus one extra account for the double gap before Back. Example: 4 elements
		// 30 high, space 10 give 120 + 30 + 10 = 160, so y starts at (450 - 160) / 2 = 145.
		maxTotalElementHeight += (m_MenuElements.Count - 1) * verticalSpace + verticalSpace;
		
		float yPosition = 0.5f * (MenuManager.verticalResolution - maxTotalElementHeight);
		
		m_MenuElements[0].CalculateRectangleWithYPosition(yPosition);
		yPosition += m_MenuElements[0].LabelSize.y + verticalSpace;
		
		m_MenuElements[1].CalculateRectangleWithYPosition(yPosition);
		yPosition += m_MenuElements[1].LabelSize.y + verticalSpace;
		
		// The music slider's rectangle must be computed before this line, since its x is copied
		// here.
		m_MenuElements[2].XPosition = m_MenuElements[1].Rectangle.x;		// align to the x of the slider!
		m_MenuElements[2].CalculateRectangleWithYPosition(yPosition);
		// A double gap sets Back apart from the settings above it.
		yPosition += m_MenuElements[2].LabelSize.y + 2*verticalSpace;
		
		m_MenuElements[3].CalculateRectangleWithYPosition(yPosition);
		
		
	}
	
	protected void BackSelection()
	{
		m_MenuManager.LeaveMenu();
	}
	
	
	// delegates...
	protected float SoundVolume()
	{
		// These getters and setters are the delegates bound to the slider and toggle elements;
		// they store values without clamping.
		return m_SoundVolume;
	}
	protected void SetSoundVolume(float a_Volume)
	{
		m_SoundVolume = a_Volume;
	}
	protected void SetMusicVolume(float a_Volume)
	{
		m_MusicVolume = a_Volume;
	}
	protected float MusicVolume()
	{
		return m_MusicVolume;
	}
	protected bool IsMuted()
	{
		return m_IsMuted;
	}
	protected void SetIsMuted(bool a_IsMuted)
	{
		m_IsMuted = a_IsMuted;
	}
}
