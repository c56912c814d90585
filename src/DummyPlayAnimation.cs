/*
 * On Start, fetches the attached Animation component and plays its default clip.
 */
using UnityEngine;

public class DummyPlayAnimation : MonoBehaviour
{
	#region Construction.
	
	// Plays the attached animation.
	protected void Start()
	{
		Animation Anim = GetComponent<Animation>();
		Anim.Play();
	}
	
	#endregion
}
