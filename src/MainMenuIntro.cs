/*
 * Draws a story screen from three labels at fixed positions: a background, a picture area and the
 * story text. A Back button sits near the bottom.
 */
using UnityEngine;

/// <summary>
/// Story screen with a background, a picture and text. Its MenuIndex is the index
/// MainMenuMainMenu enters.
/// </summary>
public class MainMenuIntro : AbstractMenu
{
    public TextAsset storyText;
    
    public Texture2D storyPicture;
    
    protected Rect m_WholeRect;
    
    protected Rect m_StoryRect;
    
    protected Rect m_LabelRect;
    
    public GUIStyle backgroundStyle;
    
    public GUIStyle textStyle;
    
    public GUIStyle pictureStyle;
    
    public float spaceBetweenButtons = 10.0f;
    
    public override int MenuIndex
    {
        get
        {
            return (int) MainMenuEnum.Intro;
        }
    }
    
    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new ButtonMenuElement("Back", this.BackSelection, MainMenuStyleManager.Instance.buttonStyle));
    }
    
    protected override void LayoutMenuElements()
    {
        // These rects are fixed GUI units and do not scale with the MenuManager resolution. The
        // picture rect lies inside the background rect, and the text rect fills its right part.
        m_WholeRect = new Rect(10.0f, 40.0f, 580.0f, 300.0f);
        m_LabelRect = new Rect(32.0f, 62.0f, 256.0f, 256.0f);
        m_StoryRect = new Rect(300.0f, 40.0f, 290.0f, 300.0f);
        
        // The Back button's bottom edge lands at 90 percent of verticalResolution, e.g. 540 - 40 =
        // 500 for a 40-high button at 600.
        float currentYPosition = (this.MenuManager.verticalResolution * 0.9f) - this.m_MenuElements[0].LabelSize.y;
        
        this.m_MenuElements[0].CalculateRectangleWithYPosition(currentYPosition);
    }

    protected override void DrawAdditionalGUI()
    {
        // The background and picture labels carry no text, so their styles alone draw them.
        GUI.Label(m_WholeRect, string.Empty, backgroundStyle);
        GUI.Label(m_LabelRect, string.Empty, pictureStyle);
        GUI.Label(m_StoryRect, storyText.text, textStyle);
    }

    protected void BackSelection()
    {
        this.m_MenuManager.LeaveMenu();
    }
}
