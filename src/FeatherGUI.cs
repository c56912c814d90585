/*
 * A feather icon that shows a feather's collection state with the same material and particle
 * tinting as the in-level feather, but cannot itself be collected. Start sets the first State from
 * LevelDataManager. While enabled, the icon listens for touched messages whose featherIndex
 * matches its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeatherGUI : MonoBehaviour, IMessageListener<FeatherTouchedMessage>
{
	public int featherIndex;
	
	protected bool m_IsCollected;
	protected MeshRenderer m_MeshRenderer;
	protected AudioSource m_AudioSource;
	protected ParticleEmitter m_ParticleEmitter;
	protected ParticleAnimator m_ParticleAnimator;
	protected FeatherState m_State;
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
			
			if (l_Color.a == 0.0f)
				Debug.Log("Zero");
			
			Color[] l_Colors = new Color[m_ParticleAnimator.colorAnimation.Length];
			for (int i=0; i<m_ParticleAnimator.colorAnimation.Length; i++)
			{
				Color l_TmpColor = new Color(l_Color.r, l_Color.g, l_Color.b, l_Color.a * m_ParticleAlphas[i]);
				l_Colors[i] = l_TmpColor;
			}
			m_ParticleAnimator.colorAnimation = l_Colors; 
		}
		else
		{
			// With no material, the current material is made fully transparent black instead of
			// the renderer being disabled.
			m_MeshRenderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		}
		
		// Emission depends only on the state, whether or not a material was found.
		if (m_State == FeatherState.JustCollectedInLevel)
		{
			m_ParticleEmitter.emit = false;
		}
		else if (m_State == FeatherState.NeverCollected)
		{
			m_ParticleEmitter.emit = true;
		}
		else if (m_State == FeatherState.PreviouslyCollected)
		{
			m_ParticleEmitter.emit = false;
		}
	}
		
	public void OnReceiveMessage(FeatherTouchedMessage a_Message)
	{
		// Only a feather with the same featherIndex affects this icon. The state change re-tints
		// the icon, and emission is then switched on explicitly.
		if (a_Message.feather.featherIndex == featherIndex)
		{
			State = FeatherState.NeverCollected;
			m_ParticleEmitter.emit = true;
		}
	}
	
	protected void OnEnable()
	{
		// Registered in OnEnable and unregistered in OnDisable, so a re-enabled icon listens again.
		MessageManager.featherTouchedMessage.Register(this);
	}
	
	protected void OnDisable()
	{
		MessageManager.featherTouchedMessage.Unregister(this);
	}
	
	protected void Start()
	{
		m_MeshRenderer = GetComponentInChildren<MeshRenderer>();
		m_AudioSource = GetComponentInChildren<AudioSource>();
		m_ParticleEmitter = GetComponentInChildren<ParticleEmitter>();
		m_ParticleAnimator = GetComponentInChildren<ParticleAnimator>();
		
		foreach (Color l_Color in m_ParticleAnimator.colorAnimation)
			m_ParticleAlphas.Add(l_Color.a);
		
		// A feather just collected in the level starts as NeverCollected, which turns emission on;
		// any other feather starts as PreviouslyCollected, with emission off.
		if (LevelDataManager.Instance.IsFeatherWithIndexJustCollected(featherIndex) == true)
			State = FeatherState.NeverCollected;
		else
			State = FeatherState.PreviouslyCollected;
	}
	
}
