/*
 * A collectible feather whose look follows its FeatherState. Setting State fetches a material from
 * ResourceManager and tints the particle colour keys with it, or hides the feather when no
 * material comes back. Start caches the child renderer and particle parts, records the authored
 * particle alphas, and registers the feather with MessageManager. On a trigger from a LevelEgg, it
 * sends a touched message, plays its sound, bursts particles and destroys itself once both the
 * sound and the particles are gone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class Feather : MonoBehaviour
{
	public int featherIndex;
	
	protected bool m_IsCollected;
	protected MeshRenderer m_MeshRenderer;
	protected AudioSource m_AudioSource;
	protected ParticleEmitter m_ParticleEmitter;
	protected ParticleAnimator m_ParticleAnimator;
	protected FeatherState m_State;
	protected FeatherRegisterMessage featherRegisterMessage = new FeatherRegisterMessage();
	protected FeatherTouchedMessage featherTouchedMessage = new FeatherTouchedMessage();
	protected List<float> m_ParticleAlphas = new List<float>();
	
	public FeatherState State
	{
		get { return m_State; }
		set 
		{
			m_State = value;
			ApplyMaterial();
		}
	}
	
	protected void ApplyMaterial()
	{
		Material l_Material = ResourceManager.Instance.GetFeatherMaterial(State);
		
		if (l_Material != null)
		{
			m_MeshRenderer.material = l_Material;
			
			/// All this to get around not being able to change the alpha of the particle (its based off emitionColor probly not particleColors)
			Color l_Color = m_MeshRenderer.material.color;
			Color[] l_Colors = new Color[m_ParticleAnimator.colorAnimation.Length];
			for (int i=0; i<m_ParticleAnimator.colorAnimation.Length; i++)
			{
				// Each key's authored alpha works as a multiplier, e.g. a material alpha of 0.8
				// times a recorded key alpha of 0.5 gives 0.4. Start must fill m_ParticleAlphas
				// first.
				Color l_TmpColor = new Color(l_Color.r, l_Color.g, l_Color.b, l_Color.a * m_ParticleAlphas[i]);
				l_Colors[i] = l_TmpColor;
			}
			m_ParticleAnimator.colorAnimation = l_Colors; 
			
			m_MeshRenderer.enabled = true;
			m_ParticleEmitter.particleEmitter.emit = true;
		}
		else
		{
			m_MeshRenderer.enabled = false;
			m_ParticleAnimator.particleEmitter.emit = false;
		}
	}
	
	protected void Start()
	{
		m_MeshRenderer = GetComponentInChildren<MeshRenderer>();
		m_AudioSource = GetComponentInChildren<AudioSource>();
		m_ParticleEmitter = GetComponentInChildren<ParticleEmitter>();
		m_ParticleAnimator = GetComponentInChildren<ParticleAnimator>();
		
		foreach (Color l_Color in m_ParticleAnimator.colorAnimation)
			m_ParticleAlphas.Add(l_Color.a);
		
		featherRegisterMessage.feather = this;
		MessageManager.featherRegisterMessage.SendMessage(featherRegisterMessage);
	}
	
	protected void OnTriggerEnter(Collider a_Collider)
	{
		if (m_IsCollected == false)
		{
			LevelEgg l_LevelEgg = a_Collider.GetComponent<LevelEgg>();
			if (l_LevelEgg != null)
				StartCoroutine(Collecting());
		}
	}
	
	protected IEnumerator Collecting()
	{
		m_IsCollected = true;
		
		featherTouchedMessage.feather = this;
		MessageManager.featherTouchedMessage.SendMessage(featherTouchedMessage);
		
		m_MeshRenderer.enabled = false;
		m_AudioSource.Play();
		// Emits a one-off burst of 10 particles and stops continuous emission, so the wait below
		// ends once those particles die.
		m_ParticleEmitter.Emit(10);
		m_ParticleEmitter.emit = false;
		
		while (m_AudioSource.isPlaying || m_ParticleEmitter.particleCount != 0)
			yield return null;
		
		Destroy(gameObject);
	}
	
}
