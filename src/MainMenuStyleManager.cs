/*
 * Holds the GUI styles for the main menus, including the credits text style, behind a static
 * Instance that the first copy to wake up claims.
 */
using UnityEngine;

public class MainMenuStyleManager : MonoBehaviour
{
    private static MainMenuStyleManager s_Instance = null;
    
    public static MainMenuStyleManager Instance
    {
        get
        {
            return s_Instance;
        }
    }
    
    public GUIStyle buttonStyle;
    public GUIStyle labelStyle;
    
    public GUIStyle sliderStyle;
    public GUIStyle sliderThumbStyle;
    
    public GUIStyle toggleStyle;
    
    public GUIStyle creditsStyle;
    
    protected void Awake()
    {
        if(s_Instance == null)
        {
            s_Instance = this;
        }
        else
        {
            // A second copy removes its whole GameObject. Instance stays null until a copy's Awake
            // has run, so menus read it only after that.
            Destroy(this.gameObject);
        }
    }
}
