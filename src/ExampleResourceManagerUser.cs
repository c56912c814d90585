/*
 * Plays the clip that the shared resource manager holds for the chosen sound on this object's
 * AudioSource, once at Start.
 */
using UnityEngine;

/// <summary>
/// User of <see cref="ExampleResourceManager"/> playing sounds.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ExampleResourceManagerUser : MonoBehaviour
{
	#region Fields

    public SoundEnum                sound;

	#endregion

	#region Properties

	//
	// -------------------------------------------------------------------
	/// <summary>
	///	Play the sound.
	/// </summary>
	// -------------------------------------------------------------------
	public void Play()
	{
        audio.clip = GetSound();
        audio.Play();
	}
    public AudioClip GetSound()
    {
        // Relies on the manager's Awake having already set Instance before this is called.
        return ExampleResourceManager.Instance.GetSound(sound);
    }

    #endregion

    protected void Start()
    {
        Play();
    }
}
