/*
 * Connects to the Kongregate API when running outside the editor and submits a completion
 * percentage stat. Start asks the page's support script to load the API. That script calls
 * OnKongregateAPILoaded back with the user info. Store is called by LevelDataManager when a level
 * is finished.
 */
using UnityEngine;

public class KongregateManager : MonoBehaviour 
{
	#region instance singleton
	
	static KongregateManager s_Instance = null;
	public static KongregateManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}
	
	#endregion

    protected bool m_UseKongregate;
    protected bool m_IsConnectedToKongregate;
    protected int m_UserId = 0;
    protected string m_Username = "Guest";
    protected string m_GameAuthToken = "";

	protected void Awake()
	{
		if(s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
			
			MessageManagerRegistrations();
		}
		else
		{
			Destroy(gameObject);
		}
	}

    protected void Start()
    {
        if (Application.isEditor)
            m_UseKongregate = false;
        else
            m_UseKongregate = true;

        // The script acts only if the page defines the support object, so a page without it is
        // left alone.
        if (m_UseKongregate)
            Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('MyUnityObject', 'OnKongregateAPILoaded');};");
    }

    public void OnKongregateAPILoaded(string a_UserInfoString)
    {
        m_IsConnectedToKongregate = true;
        // The info is split on '|' into user id, name and token. For example, "7|guest|tok" gives
        // id 7, and a non-numeric first field makes int.Parse throw.
        string[] l_Params = a_UserInfoString.Split("|"[0]);
        m_UserId = int.Parse(l_Params[0]);
        m_Username = l_Params[1];
        m_GameAuthToken = l_Params[2];
    }

    protected void MessageManagerRegistrations()
    {
    }

    public void Store()
    {
        if (m_UseKongregate)
        {
            // The fraction is scaled to a rounded percentage, so 0.456 submits 46.
            int l_Completion = Mathf.RoundToInt(100.0f * CompletionCalculator.CalculateCompletion());
            Application.ExternalCall("kongregate.stats.submit", "Completion (%)", l_Completion);
        }
    }
}
