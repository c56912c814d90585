/*
 * Draws a full-screen tint whose alpha is animated by FadeIn and FadeOut, hiding scene changes
 * behind it. One instance persists across scene loads. Callers use SetNonTransparent to cover the
 * screen at once, start a fade, then poll IsFading to learn when it ends. Fade writes m_Alpha
 * through the chosen transition curve, and OnGUI reads that value to draw the tint.
 */
using UnityEngine;
using System.Collections;

public class CameraFadeManager : MonoBehaviour 
{
	public Color color = Color.gray;
	
	public TransitionEnum transition;

	public float fadeDuration = 0.3f;
	
	public int guiDepth = -1000;
	
	protected TransitionDelegate m_TransitionDelegate;
	
	protected Texture2D m_FadeTexture;
	
	protected float m_Alpha;
	
	protected bool m_IsFading;
	
	public float Alpha 
	{
		get
		{
			return m_Alpha;
		}
	}
	
	public bool IsFading 
	{
		get
		{
			return m_IsFading;
		}
	}

	protected void OnEnable()
	{
		m_TransitionDelegate = Transition.GetTransitionDelegate(transition);

		Color l_Color = color;
		// The texture stays opaque; OnGUI applies the transparency through GUI.color.
		l_Color.a = 1.0f;
		
    	m_FadeTexture = new Texture2D(1, 1);
    	m_FadeTexture.SetPixel(0, 0, l_Color);
    	m_FadeTexture.Apply();
		
		m_Alpha = 0.0f;
	}

	#region instance singleton
	
	static CameraFadeManager s_Instance = null;
	public static CameraFadeManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}
	
	#endregion
	
	protected void Awake()
	{
		if(s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void FadeIn()
	{
		// Stopping the running fade keeps two coroutines from writing alpha at once; the new fade
		// restarts from its fixed start value, not from the alpha already reached.
		StopAllCoroutines();
		StartCoroutine(Fade(true));
	}
	
	public void FadeOut()
	{
		StopAllCoroutines();
		StartCoroutine(Fade(false));
	}
	
	public void SetNonTransparent()
	{
		m_Alpha = 1.0f;
	}
	
	protected IEnumerator Fade(bool a_FadeIn)
	{
		m_IsFading = true;

		// Real time keeps fades running while a paused level has timeScale zero. With fadeDuration
		// 0.3, a 0.1 s frame advances l_Value by about 0.33.
		float l_InverseFadeDuration = 1.0f / fadeDuration;

		float l_Value = 0.0f;
		float l_PreviousTime = Time.realtimeSinceStartup;
		while(l_Value < 1.0f)
		{
			float l_PassedTime = Time.realtimeSinceStartup - l_PreviousTime;
			l_PreviousTime = Time.realtimeSinceStartup;

			l_Value += l_PassedTime * l_InverseFadeDuration;

			if(a_FadeIn)
			{
				m_Alpha = m_TransitionDelegate(1.0f, 0.0f, l_Value);
			}
			else
			{
				m_Alpha = m_TransitionDelegate(0.0f, 1.0f, l_Value);
			}
			
			yield return null;
		}
		
		// The last step can overshoot 1, so the value is pinned to land exactly on the end alpha
		// before IsFading clears.
		l_Value = 1.0f;
		if(a_FadeIn)
		{
			m_Alpha = m_TransitionDelegate(1.0f, 0.0f, l_Value);
		}
		else
		{
			m_Alpha = m_TransitionDelegate(0.0f, 1.0f, l_Value);
		}

		m_IsFading = false;
	}
	
    protected void OnGUI()
	{
		if(m_Alpha > 0.0f)
		{
			Color l_ColorOri = GUI.color;
			
			GUI.depth = guiDepth;
			
			Color l_Color = color;
			l_Color.a = m_Alpha;
			GUI.color = l_Color;
			
			Rect l_Rect = new Rect(0, 0, Screen.width, Screen.height);
			GUI.DrawTexture(l_Rect, m_FadeTexture, ScaleMode.StretchToFill, true);
			
			// Restoring GUI.color keeps other OnGUI drawing untinted.
			GUI.color = l_ColorOri;
		}
	}
}
