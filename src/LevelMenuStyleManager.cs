/*
 * Holds the GUI styles that the level menus pass to their elements, behind a static Instance that
 * the first copy to wake up claims.
 */
using UnityEngine;

public class LevelMenuStyleManager : MonoBehaviour
{
    private static LevelMenuStyleManager s_Instance = null;
    
    public static LevelMenuStyleManager Instance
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
    
    protected void Awake()
    {
        if(s_Instance == null)
        {
            s_Instance = this;
        }
        else
        {
            // Later copies destroy their whole GameObject, not only this component.
            Destroy(this.gameObject);
        }
    }
}
