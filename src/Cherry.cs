/*
 * A pickup that registers itself with MessageManager on Start. When an object carrying LevelEgg
 * enters its trigger, it sends a touched message, hides, plays its sound and destroys itself once
 * the sound ends.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class Cherry : MonoBehaviour
{
	public bool cherryMovesAtRuntime;
	
	protected bool m_IsCollected;
	protected Renderer m_Renderer;
	protected AudioSource m_AudioSource;
	protected CherryRegisterMessage cherryRegisterMessage = new CherryRegisterMessage();
	protected CherryTouchedMessage cherryTouchedMessage = new CherryTouchedMessage();
	
	protected void Start()
	{
		m_Renderer = GetComponentInChildren<Renderer>();
		m_AudioSource = GetComponentInChildren<AudioSource>();
		
		cherryRegisterMessage.cherry = this;
		MessageManager.cherryRegisterMessage.SendMessage(cherryRegisterMessage);
		
		// A kinematic, gravity-free Rigidbody lets this collider be moved by script rather than by
		// physics forces.
		if (cherryMovesAtRuntime)
		{
			Rigidbody l_Rigidbody = gameObject.AddComponent<Rigidbody>();
			l_Rigidbody.isKinematic = true;
			l_Rigidbody.useGravity = false;
		}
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
		// The flag is set before the first yield, so a second trigger in the same frame finds it
		// true and does not start a second collection.
		m_IsCollected = true;
		
		cherryTouchedMessage.cherry = this;
		MessageManager.cherryTouchedMessage.SendMessage(cherryTouchedMessage);
		
		m_Renderer.enabled = false;
		m_AudioSource.Play();
		
		// The object is destroyed only after the sound ends, since its AudioSource lives on it.
		while (m_AudioSource.isPlaying)
			yield return null;
		
		Destroy(gameObject);
	}
}
