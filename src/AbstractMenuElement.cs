/*
 * Base for one menu entry: it holds the text, the owning menu, a layout rectangle, a focus flag
 * and a cached label size. Subclasses measure the label, place themselves at a given y and draw.
 * Setting XPosition replaces a subclass's default horizontal centring.
 */
using UnityEngine;

public abstract class AbstractMenuElement
{
	protected string m_Text;
	public string Text {get {return m_Text;}}
	
	protected AbstractMenu m_Menu;
	public AbstractMenu Menu {get {return m_Menu;} set {m_Menu = value;}}
	public MenuManager MenuManager {get {return Menu.MenuManager;}}
	
	protected bool m_UseGivenXPosition;
	protected float m_XPosition;
	public float XPosition {set {m_XPosition = value; m_UseGivenXPosition = true;}}
	
	protected Rect m_Rectangle;
	public Rect Rectangle {get {return m_Rectangle;}}

	protected bool m_IsFocused;
	public bool IsFocused {get {return m_IsFocused;} set {m_IsFocused = value;}}
	
	protected Vector2 m_LabelSize;
	public abstract Vector2 LabelSize {get;}
	public void SetLabelWidth(float a_Width)
	{
		// Replaces only the width and keeps the measured height, so a column of entries can share
		// one label width.
		m_LabelSize = new Vector2(a_Width, m_LabelSize.y);
	}
	
	public abstract void CalculateRectangleWithYPosition(float a_YPosition);
	
	public abstract void OnGUI();
	
	public virtual void HorizontalInput(float a_HorizontalInput)
	{
	}
}
