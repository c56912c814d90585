using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class HintGUI : MonoBehaviour
{
	/// <summary>
	/// The texture containing the image
	/// </summary>
	public Texture2D hintTexture;
	
	/// <summary>
	/// The <see cref="GUIStyle"/> describing the hint GUI
	/// </summary>
	public GUIStyle hintStyle;

	/// <summary>
	/// The transition that should be used to move the hint onto and from the screen
	/// </summary>
	public TransitionEnum transition;

	/// <summary>
	/// The transition delegate resulted from the transition variable
	/// </summary>
	protected TransitionDelegate m_TransitionDelegate;

	/// <summary>
	/// The horizontal resolution, only GUI coordinates inside this resolution are drawn on the screen
	/// </summary>
	/// <remarks>
	/// The GUI is always scaled based on the current screen resolution, which is why only a some<see cref="Rect"/>s GUI coordinates are visible (independent of any resolutions)
	/// </remarks>
	public float horizontalResolution = 600;
	/// <summary>
	/// The vertical resolution, only GUI coordinates inside this resolution are drawn on the screen
	/// </summary>
	/// <remarks>
	/// The GUI is always scaled based on the current screen resolution, which is why only a some<see cref="Rect"/>s GUI coordinates are visible (independent of any resolutions)
	/// </remarks>
	public float verticalResolution = 450;
	
	/// <summary>
	/// Used to avoid divsions of the fraction, is equal to 1 / <see cref="horizontalResolution"/>
	/// </summary>
	protected float m_InverseHorizontalResolution;
	/// <summary>
	/// Used to avoid divsions of the fraction, is equal to 1 / <see cref="verticalResolution"/>
	/// </summary>
	protected float m_InverseVerticalResolution;

	/// <summary>
	/// The width of the hint
	/// </summary>
	public int hintWidth = 256;
	/// <summary>
	/// The height of the hint
	/// </summary>
	public int hintHeight = 128;

	/// <summary>
	/// The GUIDepth
	/// </summary>
	public int guiDepth = 200;

	/// <summary>
	/// Determines visibility state of the hint
	/// </summary>
	protected bool m_IsVisible;

	/// <summary>
	/// Determines to which percentage the hint is visible, this is saved because the transition parameter
	/// delivers a result based on this factor, the results of the transition function should always be independent
	/// of the visibility factor, so we do not want to transit the factor, use a second factor instead
	/// </summary>
	protected float m_VisibilityFactor;
	/// <summary>
	/// Calculated out of <see cref="m_VisibilityFactor"/> using <see cref="m_TransitionDelegate"/>, determines the positon
	/// of the hint on the current frame
	/// </summary>
	protected float m_GUIFactor;
	
	/// <summary>
	/// Time needed until the GUI is fully moved in or out
	/// </summary>
	public float transitionTime = 0.4f;

	/// <summary>
	/// Sound source played when the popup comes on the screen
	/// </summary>
	protected AudioSource m_AudioSource;
	/// <summary>
	/// The hint move in sound
	/// </summary>
	public AudioClip moveInClip;
	/// <summary>
	/// The hint move out sound
	/// </summary>
	public AudioClip moveOutClip;
	
	protected void Start()
	{
		m_AudioSource = audio;
		m_AudioSource.playOnAwake = false;
		m_AudioSource.loop = false;
		
		m_TransitionDelegate = Transition.GetTransitionDelegate(transition);

		// Precalculate inverses to avoid divisions
		m_InverseHorizontalResolution = 1 / horizontalResolution;
		// A resolution of zero would give infinity here and make the GUI scale infinite.
		m_InverseVerticalResolution = 1 / verticalResolution;
	}

	protected void OnTriggerEnter(Collider a_Collider)
	{
		LevelEgg l_LevelEgg = a_Collider.GetComponent<LevelEgg>();
		if (l_LevelEgg != null)
		{
			// Stopping a running fade lets the opposite fade continue from the current visibility
			// factor instead of jumping.
			StopAllCoroutines();
			StartCoroutine(FadeIn());
		}
	}

	protected void OnTriggerExit(Collider a_Collider)
	{
		LevelEgg l_LevelEgg = a_Collider.GetComponent<LevelEgg>();
		if (l_LevelEgg != null)
		{
			StopAllCoroutines();
			StartCoroutine(FadeOut());
		}
	}
	
	protected IEnumerator FadeIn()
	{
		m_AudioSource.PlayOneShot(moveInClip);
		m_IsVisible = true;
		float l_InverseTransitionTime = 1 / transitionTime;
		// If the factor is already 1, only the sound plays and the factor stays at 1.
		while (m_VisibilityFactor < 1)
		{
			m_VisibilityFactor += Time.deltaTime * l_InverseTransitionTime;
			m_GUIFactor = m_TransitionDelegate(0, 1, m_VisibilityFactor);
			yield return null;
		}
		// The factor is clamped because the last step may overshoot 1.
		m_VisibilityFactor = 1;
		m_GUIFactor = m_TransitionDelegate(0, 1, m_VisibilityFactor);
	}

	protected IEnumerator FadeOut()
	{
		m_AudioSource.PlayOneShot(moveOutClip);
		float l_InverseTransitionTime = 1 / transitionTime;
		while (m_VisibilityFactor > 0)
		{
			m_VisibilityFactor -= Time.deltaTime * l_InverseTransitionTime;
			m_GUIFactor = m_TransitionDelegate(0, 1, m_VisibilityFactor);
			yield return null;
		}
		m_VisibilityFactor = 0;
		m_GUIFactor = m_TransitionDelegate(0, 1, m_VisibilityFactor);
		// The hint is hidden only after it has slid fully out. Re-entering the trigger first stops
		// this coroutine, so the hint stays visible.
		m_IsVisible = false;
	}
	
	protected void OnGUI()
	{
		if (m_IsVisible)
		{
			GUI.depth = guiDepth;
			Matrix4x4 l_CachedMatrix = GUI.matrix;
			float l_HorizontalDivider = Screen.width * m_InverseHorizontalResolution;
			float l_VerticalDivider = Screen.height * m_InverseVerticalResolution;
			// The GUI is scaled so that 600 × 450 virtual units fill the screen, whatever the real
			// resolution.
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(l_HorizontalDivider, l_VerticalDivider, 1));
	
			float l_HalfHorizontalRes = 0.5f * horizontalResolution;
			float l_HalfVerticalRes = 0.5f * verticalResolution;
			float l_HalfHintDimensionX = 0.5f * hintWidth;
			float l_HalfHintDimensionY = 0.5f * hintHeight;
			
			float l_AdditionalOffset = l_HalfHorizontalRes + l_HalfHintDimensionX;
			
			// x runs from -hintWidth at factor 0 to the centre at factor 1. With the defaults:
			// -256 → 300 - 128 = 172, which centres the hint.
			Rect l_DrawingRectangle = new Rect(m_GUIFactor * l_AdditionalOffset - hintWidth, l_HalfVerticalRes - l_HalfHintDimensionY, hintWidth, hintHeight);
			GUI.Box(l_DrawingRectangle, hintTexture, hintStyle);
			
			// Reset GUI matrix
			GUI.matrix = l_CachedMatrix;
		}
	}
}
