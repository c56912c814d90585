/*
 * Drives an egg's Animation through an open clip, one randomly chosen idle clip played twice, and
 * a close clip. It also plays one-shot sounds through a child AudioSource that it builds itself.
 * Start does this setup lazily, so the public entry points call it first if it has not run yet.
 * LeaveAnimation cuts the sequence short by cross-fading to the close clip, and IsAnimating
 * reports whether a sequence is still under way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EggAnimation : MonoBehaviour
{
	public AnimationClip openEgg;
	public AnimationClip closeEgg;
	public List<AnimationClip> idleAnimations;
	
	public AudioClip openEggAudio;
	public AudioClip closeEggAudio;
	public AudioClip prepareAnimationAudio;
	public AudioClip quackAudio;
	
	public float startVolume = 0.5f;
	
	protected bool m_IsAnimating;
	protected bool m_IsFadingOut;
	
	protected Animation m_Animation;
	protected AudioSource m_AudioSource;
	
	public bool IsAnimating
	{
		get { return m_IsAnimating; }
	}
	
	protected void Start()
	{
		// The guard is needed because SetAnimationSpeed and PlayDefaultAnimation may call Start
		// before Unity does, and running the body again would add a second child audio object.
		if (m_Animation == null)
		{
			m_Animation = GetComponentInChildren<Animation>();
			m_Animation.wrapMode = WrapMode.Once;
			
			GameObject l_SoundContainer = new GameObject("Animation Audio");
			l_SoundContainer.transform.parent = transform;
			l_SoundContainer.transform.localPosition = Vector3.zero;
			m_AudioSource = l_SoundContainer.AddComponent<AudioSource>();
			m_AudioSource.rolloffMode = AudioRolloffMode.Linear;
			
			AudioVolumeController l_AudioController = l_SoundContainer.AddComponent<AudioVolumeController>();
			l_AudioController.startVolume = startVolume;
		}
	}
	
	/// <summary>
	/// Sets the animation speed.
	/// </summary>
	/// <param name="a_Speed">
	/// A <see cref="System.Single"/>
	/// </param>
	public void SetAnimationSpeed(float a_Speed)
	{
		if (m_Animation == null)
			Start();
		
		foreach (AnimationState l_AnimationState in m_Animation)
			l_AnimationState.speed = a_Speed;
	}
	
	public void PlayDefaultAnimation()
	{
		if (m_Animation == null)
			Start();
		
		StartCoroutine(Animate());
	}
	
	public void LeaveAnimation()
	{
		m_IsAnimating = false;
		
		// This skips when the close clip is already the current clip, set by Animate or
		// StopAnimations, or while a fade is running, so the egg does not close twice.
		if (m_Animation.clip != closeEgg && !m_IsFadingOut)
		{
			StopAllCoroutines();
			StartCoroutine(StopAnimations());
		}
	}
	
	protected IEnumerator Animate()
	{
		m_IsAnimating = true;
		m_Animation.clip = openEgg;
		m_Animation.Play();
		
		while (m_Animation.isPlaying)
			yield return null;
		
		// The int overload of Random.Range excludes its upper bound, so any drawn index is valid.
		// idleAnimations must hold at least one clip.
		AnimationClip l_AnimationClip = idleAnimations[Random.Range(0, idleAnimations.Count)];
		m_Animation.clip = l_AnimationClip;
		m_Animation.Play();
		
		while (m_Animation.isPlaying)
			yield return null;
		
		// Replays the same idle clip a second time before closing.
		m_Animation.Play();
		while (m_Animation.isPlaying)
			yield return null;
		
		m_Animation.clip = closeEgg;
		m_Animation.Play();
		
		while (m_Animation.isPlaying)
			yield return null;
		m_IsAnimating = false;
	}
	
	protected IEnumerator StopAnimations()
	{
		m_IsFadingOut = true;
		m_Animation.CrossFade(closeEgg.name);
		// CrossFade leaves the clip field alone; set it, so a later leave does not close again.
		m_Animation.clip = closeEgg;
		
		while (m_Animation.isPlaying)
			yield return null;
		
		m_IsAnimating = false;
		m_IsFadingOut = false;
	}
	
	public void PlayOpenEggSound()
	{
		m_AudioSource.PlayOneShot(openEggAudio);
	}
	
	public void PlayCloseEggSound()
	{
		m_AudioSource.PlayOneShot(closeEggAudio);
	}
	
	public void PlayPrepareAnimationSound()
	{
		m_AudioSource.PlayOneShot(prepareAnimationAudio);
	}
	
	public void PlayQuackSound()
	{
		m_AudioSource.PlayOneShot(quackAudio);
	}
	
}
