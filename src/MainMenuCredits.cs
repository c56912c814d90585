/*
 * Shows credits text that scrolls on its own inside a box covering the middle 80 percent of the
 * screen, with a Back button below it. Layout sizes the box and measures the text height with the
 * credits style. Update advances the scroll offset every frame, and OnEnable resets it to the top
 * each time the menu is shown.
 */
using UnityEngine;

/// <summary>
/// Scrolling credits text with a Back button. Its MenuIndex is the index MainMenuMainMenu
/// enters.
/// </summary>
public class MainMenuCredits : AbstractMenu
{
    public TextAsset creditsText;
    
    /// <summary>
    /// Speed in GUI units per second, because it is scaled by Time.deltaTime.
    /// </summary>
    public float scrollSpeed = 20.0f;
    
    public float spaceBetweenButtons = 10.0f;
    
    protected Rect m_ScrollRect;
    
    protected float m_TextHeight;
    
    protected Rect m_TextRect;
    
    protected Vector2 m_ScrollPosition;
    
    protected GUISkin emptyScrollGUISkin;
    
    public override int MenuIndex
    {
        get
        {
            return (int) MainMenuEnum.Credits;
        }
    }
    
    protected override void CreateMenuElements()
    {
        this.m_MenuElements.Add(new ButtonMenuElement("Back", this.BackSelection, MainMenuStyleManager.Instance.buttonStyle));
    }
    
    protected override void LayoutMenuElements()
    {
        // The box is inset 10 percent on each side and gives up the button height plus one gap at
        // the bottom. At 800 by 600, with a 40-high button and a gap of 10, the box starts at (80,
        // 60), is 640 by 430, and ends 10 above the button at y 500.
        m_ScrollRect = new Rect(this.MenuManager.horizontalResolution * 0.1f, this.MenuManager.verticalResolution * 0.1f, this.MenuManager.horizontalResolution * 0.8f, (this.MenuManager.verticalResolution * 0.8f) - (spaceBetweenButtons + this.m_MenuElements[0].LabelSize.y));

        float currentYPosition = (this.MenuManager.verticalResolution * 0.9f) - this.m_MenuElements[0].LabelSize.y;
        
        this.m_MenuElements[0].CalculateRectangleWithYPosition(currentYPosition);

        // The height is measured at the box width, so the inner rect covers the whole wrapped
        // text.
        m_TextHeight = MainMenuStyleManager.Instance.creditsStyle.CalcHeight(new GUIContent(creditsText.text), m_ScrollRect.width);

        m_TextRect = new Rect(0, 0, m_ScrollRect.width, m_TextHeight);
        
        // A fresh GUISkin instance is created on each layout pass and used only around the scroll
        // view.
        emptyScrollGUISkin = ScriptableObject.CreateInstance<GUISkin>();
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        
        m_ScrollPosition = Vector2.zero;
    }
    
    protected override void Update()
    {
        base.Update();
        
        m_ScrollPosition.y += scrollSpeed * Time.deltaTime;
    }
    
    protected override void DrawAdditionalGUI()
    {
        GUISkin currentGUISkin = GUI.skin;
        
        // The skin is swapped only around the scroll view and restored afterwards, so GUI drawn
        // later keeps the previous skin.
        GUI.skin = emptyScrollGUISkin;
        
        GUI.BeginScrollView(m_ScrollRect, m_ScrollPosition, m_TextRect);
        
        GUI.Label(m_TextRect, creditsText.text, MainMenuStyleManager.Instance.creditsStyle);
        
        GUI.EndScrollView();

        GUI.skin = currentGUISkin;
    }
    
    protected void BackSelection()
    {
        this.m_MenuManager.LeaveMenu();
    }
}
