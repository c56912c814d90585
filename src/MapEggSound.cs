using UnityEngine;

/// <summary>
/// Initialize must run before PlayUnlockSound, because the audio source is created only in
/// Initialize.
/// </summary>
public class MapEggSound : MapSound
{
	/// <summary>
	/// The <see cref="AudioSource"/> attached to a separate <see cref="GameObject"/> child.
	/// </summary>
	protected AudioSource m_AudioSource;
	/// <summary>
	/// The audio clip that plays when a connection is unlocked.
	/// </summary>
	public AudioClip unlockSound;

	/// <summary>
	/// Determines the start volume, defaults to full volume
	/// </summary>
	public float startVolume = 1.0f;
	/// <summary>
	/// <see cref="MapSound.Initialize"/>
	/// </summary>
	public override void Initialize()
	{
		GameObject l_GameObject = new GameObject("Map Egg Sound Source");
		l_GameObject.transform.parent = transform;
		l_GameObject.transform.localPosition = Vector3.zero;

		m_AudioSource = l_GameObject.AddComponent<AudioSource>();
		m_AudioSource.rolloffMode = AudioRolloffMode.Linear;

		AudioVolumeController l_AudioVolumeController = l_GameObject.AddComponent<AudioVolumeController>();
		l_AudioVolumeController.startVolume = startVolume;

		// Use the unlock sound length as the map sound unlock time
		Map l_Map = GetComponent<Map>();
		// The map waits exactly as long as the clip for each unlock. This requires a Map on the
		// same GameObject and a clip that is assigned.
		l_Map.connectionUnlockTime = unlockSound.length;
	}

	/// <summary>
	/// <see cref="MapSound.PlayUnlockSound"/>
	/// </summary>
	public override void PlayUnlockSound()
	{
		// Small note: these sounds can be mixed
		m_AudioSource.PlayOneShot(unlockSound);
	}
}
