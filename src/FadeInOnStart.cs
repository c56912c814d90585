using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the level in at start, may take some frames
/// </summary>
public class FadeInOnStart : MonoBehaviour
{
	/// <summary>
	/// Called once at start
	/// </summary>
	protected void Start()
	{
		StartCoroutine(DelayedFadeIn());
	}

	/// <summary>
	/// Fades in after two frames, set non transparency once to avoid
	/// a bug (backgound camera is not rendered if full transparency is reached
	/// once)
	/// </summary>
	protected IEnumerator DelayedFadeIn()
	{
		// Making the view opaque first keeps the first rendered frames covered until the fade
		// starts.
		CameraFadeManager.Instance.SetNonTransparent();
		yield return null;
		// The fade is delayed two frames after being set to opaque.
		yield return null;
		CameraFadeManager.Instance.FadeIn();
	}
}
