using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class should be the only accessible interface to the PhysicalSoundSource family.
/// It builds the sound source objects from its sound source data lists and
/// processes the input of the Unity physics engine to the sound sources.
/// </summary>
public class PhysicalSoundSourceController : MonoBehaviour
{
	#region public

	/// <summary>
	/// the sound source data for colliding sound sources
	/// </summary>
	public List<CollidingSoundSourceData> collidingSoundSourcesData;

	/// <summary>
	/// the sound source data for snow balls etc.
	/// </summary>
	public List<RollingSoundSourceData> rollingSoundSourcesData;

	/// <summary>
	/// the sound source data for rotating objects
	/// </summary>
	public List<RotatingSoundSourceData> rotatingSoundSourcesData;

	/// <summary>
	/// In the editor mode the collision speed can be printed
	/// </summary>
	public bool showCollisionInfo;

	/// <summary>
	/// the distance to detect a new collision within the remanent collisions
	/// </summary>
	public float contactDistanceForNewCollision = 0.1f;

	#endregion
	#region protected

	/// <summary>
	/// cached transform for performance issues
	/// </summary>
	protected Transform m_CachedTransform;

	/// <summary>
	/// cached rigidbody for performance issues
	/// </summary>
	protected Rigidbody m_CachedRigidbody;

	/// <summary>
	/// The list of CollidingSoundSource objects
	/// </summary>
	protected List<CollidingSoundSource> m_CollidingSoundSources = 
		new List<CollidingSoundSource>();

	/// <summary>
	/// The list of RollingSoundSource objects
	/// </summary>
	protected List<RollingSoundSource> m_RollingSoundSources = 
		new List<RollingSoundSource>();

	/// <summary>
	/// The list of RotatingSoundSource objects
	/// </summary>
	protected List<RotatingSoundSource> m_RotatingSoundSources = 
		new List<RotatingSoundSource>();

	/// <summary>
	/// The list of entered collisions for ThisCollider
	/// </summary>
	protected List<RelativeCollision> m_EnteredCollisions = new List<RelativeCollision>();

	/// <summary>
	/// The list of remanent collisions for ThisCollider
	/// </summary>
	protected List<RelativeCollision> m_Collisions = new List<RelativeCollision>();

	/// <summary>
	/// The list of faked rolling collisions for ThisCollider
	/// </summary>
	protected List<FakedRollingSoundCollision> m_FakedCollisions = new List<FakedRollingSoundCollision>();

	#endregion

	#region properties

	/// <summary>
	/// Returns the cached rigidbody.
	/// </summary>
	public Rigidbody CachedRigidbody
	{
		get
		{
			return m_CachedRigidbody;
		}
	}

	/// <summary>
	/// Returns the collisions which stared this frame.
	/// </summary>
	public List<RelativeCollision> EnteredCollisions
	{
		get
		{
			return m_EnteredCollisions;
		}
	}

	/// <summary>
	/// Returns the remanent collisions.
	/// </summary>
	public List<RelativeCollision> Collisions
	{
		get
		{
			return m_Collisions;
		}
	}

	/// <summary>
	/// Returns the faked collisions (i.e. an object which rolls somewhere in the level).
	/// </summary>
	public List<FakedRollingSoundCollision> FakedCollisions
	{
		get
		{
			return m_FakedCollisions;
		}
	}
	#endregion

	#region functions
	/// <summary>
	/// Initializes the sound system: creates the CollidingSoundSources, RollingSoundSources and RotatingSoundSources by the content in the this.gameObject.
	/// </summary>
	protected void Start()
	{
		m_CachedTransform = transform;
		// Requires a Rigidbody on this object; rotating sources read its angular velocity every
		// step.
		m_CachedRigidbody = rigidbody;

		// Each data entry gets its own child object at the local origin, so every source sounds
		// from the object's position and moves with it.
		foreach (CollidingSoundSourceData collidingSoundSourceData in collidingSoundSourcesData)
		{
			GameObject collidingSoundSourceObject = new GameObject("Colliding Sound Source");
			collidingSoundSourceObject.transform.parent = transform;
			collidingSoundSourceObject.transform.localPosition = Vector3.zero;
			collidingSoundSourceObject.transform.localRotation = Quaternion.identity;

			CollidingSoundSource collidingSoundSource = collidingSoundSourceObject.AddComponent<CollidingSoundSource>();
			collidingSoundSource.soundSourceData = collidingSoundSourceData;

			m_CollidingSoundSources.Add(collidingSoundSource);
		}

		foreach (RollingSoundSourceData rollingSoundSourceData in rollingSoundSourcesData)
		{
			GameObject rollingSoundSourceObject = new GameObject("Rolling Sound Source");
			rollingSoundSourceObject.transform.parent = transform;
			rollingSoundSourceObject.transform.localPosition = Vector3.zero;
			rollingSoundSourceObject.transform.localRotation = Quaternion.identity;

			RollingSoundSource rollingSoundSource = rollingSoundSourceObject.AddComponent<RollingSoundSource>();
			rollingSoundSource.soundSourceData = rollingSoundSourceData;

			m_RollingSoundSources.Add(rollingSoundSource);
		}

		foreach (RotatingSoundSourceData rotatingSoundSourceData in rotatingSoundSourcesData)
		{
			GameObject rotatingSoundSourceObject = new GameObject("Rotating Sound Source");
			rotatingSoundSourceObject.transform.parent = transform;
			rotatingSoundSourceObject.transform.localPosition = Vector3.zero;
			rotatingSoundSourceObject.transform.localRotation = Quaternion.identity;

			RotatingSoundSource rotatingSoundSource = rotatingSoundSourceObject.AddComponent<RotatingSoundSource>();
			rotatingSoundSource.soundSourceData = rotatingSoundSourceData;

			m_RotatingSoundSources.Add(rotatingSoundSource);
		}
	}

	/// <summary>
	/// Creates a RelativeCollision with the begin of a Collision.
	/// </summary>
	/// <param name="a_Collision"> the collision which has the new contact</param>
	protected void OnCollisionEnter(Collision a_Collision)
	{
		// Trigger contacts are ignored. Only the first contact point is stored, relative to this
		// object's position, so distances between contacts do not depend on where the object is in
		// the world.
		if (!a_Collision.collider.isTrigger)
		{
			Vector3 relativeContactPoint =
				a_Collision.contacts[0].point - m_CachedTransform.position;

			m_EnteredCollisions.Add(new RelativeCollision(relativeContactPoint,
				                                          a_Collision));
		}
	}

	/// <summary>
	/// Creates a RelativeCollision with the following points of a Collision.
	/// </summary>
	/// <param name="a_Collision">the collision which has to be picked up</param>
	protected void OnCollisionStay(Collision a_Collision)
	{
		// The length check guards contacts[0]; Enter reads it without the check.
		if (!a_Collision.collider.isTrigger && a_Collision.contacts.Length > 0)
		{
			Vector3 relativeContactPoint =
				a_Collision.contacts[0].point - m_CachedTransform.position;

			RelativeCollision relativeCollision = 
				new RelativeCollision(relativeContactPoint, a_Collision);
			
			// Ongoing contacts pile up across physics steps and are cleared only at the end of
			// FixedUpdate.
			m_Collisions.Add(relativeCollision);
		}
	}

	/// <summary>
	/// Processes the detected collisions to the sound sources.
	/// </summary>
	protected void FixedUpdate()
	{
		// Logs only in the editor, and only when showCollisionInfo is set.
		if (Application.isEditor && showCollisionInfo)
		{
			//print collisions speeds in editor mode
			foreach (RelativeCollision newCollision in 
			         m_EnteredCollisions)
			{
				Debug.Log("New collision with speed: " + newCollision.collision.relativeVelocity.magnitude);
			}
		}

		//process sound for CollidingSoundSource
		foreach (CollidingSoundSource collidingSoundSource in m_CollidingSoundSources)
		{
			collidingSoundSource.ProcessSound(this);
		}

		//process sound for RollingSoundSource
		foreach (RollingSoundSource rollingSoundSource in m_RollingSoundSources)
		{
			rollingSoundSource.ProcessSound(this);
		}

		//process sound for RotatingSoundSource
		foreach (RotatingSoundSource rotatingSoundSource in m_RotatingSoundSources)
		{
			rotatingSoundSource.ProcessSound(this);
		}
			
		//clear entered collisions (for each collision there are several collisions,
		//but entered collisions store the newly collisions of this and not the following)
		m_EnteredCollisions.Clear();
		//clear remanent collisions (they are added every frame per contact point)
		m_Collisions.Clear();
	}
	#endregion
}
