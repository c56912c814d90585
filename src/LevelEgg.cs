using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The collider and rigidbody are fetched in Start without null checks, so both components must
/// exist on the same GameObject.
/// </summary>
[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Rigidbody))]
public class LevelEgg : MonoBehaviour, IMessageListener<FinishedMessage>
{
	/// <summary>
	/// The currente state of the egg
	/// </summary>
	protected EggState m_EggState;
	/// <summary>
	/// The current state of the egg
	/// </summary>
	protected EggState EggState
	{
		get
		{
			return m_EggState;
		}
		// Setting Finished zeroes only the x velocity, so the egg still falls or bounces
		// vertically until it lands.
		set
		{
			m_EggState = value;
			// The egg should stop if it is finished
			if (m_EggState == EggState.Finished)
			{
				// Stop moving
				Vector3 l_Velocity = m_CachedRigidbody.velocity;
				l_Velocity.x = 0;
				m_CachedRigidbody.velocity = l_Velocity;
			}
		}
	}

	/// <summary>
	/// Used to calculate the ground contact
	/// </summary>
	protected float m_GroundContactDetectionValue;

	/// <summary>
	/// Turns the egg in the direction of the horizontal axis while it has ground contact
	/// </summary>
	public float torque = 100.0f;
	/// <summary>
	/// Accelerates the egg in the direction of the horizontal axis
	/// </summary>
	public float force = 10.0f;
	/// <summary>
	/// The height of the jump
	/// </summary>
	public float jumpHeight = 1.0f;
	/// <summary>
	/// The angle below which a point is considered ground
	/// </summary>
	public float groundContactDetectionAngle = 40.0f;
	/// <summary>
	/// The maximum time after a jump was asked that the player is allowed to touch the ground and jump
	/// </summary>
	public float maximumJumpDelay = 0.25f;
	/// <summary>
	/// Time after that the player has to be idle for an animation to start
	/// </summary>
	public float startAnimationAfter = 5.0f;
	/// <summary>
	/// The egg has to fall below <see cref="epsilon"/> to be able to start an animation
	/// </summary>
	public float epsilon = 0.01f;

	/// <summary>
	/// True whenever the script notes a try to jump and the jump is not completely done yet
	/// </summary>
	protected bool m_TryToJump;
	/// <summary>
	/// Used to determine whether the player's jump was too early or in time
	/// </summary>
	protected float m_TryToJumpUntil;

	/// <summary>
	/// Collision detection used to have collisions even while entering a trigger
	/// </summary>
	protected List<RelativeCollision> m_EnteredCollisions = new List<RelativeCollision>();
	/// <summary>
	/// Used because of the enter collision detection method, see <see cref="m_EnteredCollisions"/>
	/// </summary>
	protected List<RelativeCollision> m_Collisions = new List<RelativeCollision>();
	/// <summary>
	/// Contains all current collisions with a ground object
	/// </summary>
	protected List<RelativeCollision> m_GroundCollisions = new List<RelativeCollision>();

	/// <summary>
	/// Contains all delegates which have to be called in the fixed update
	/// </summary>
	protected List<FixedEggUpdate> m_FixedEggUpdates = new List<FixedEggUpdate>();

	/// <summary>
	/// The message sent when the egg falls out of the level bounds
	/// </summary>
	protected DieMessage m_DieMessage = new DieMessage();
	
	/// <summary>
	/// Cached for faster access
	/// </summary>
	protected Transform m_CachedTransform;
	/// <summary>
	/// Cached for faster access
	/// </summary>
	protected Rigidbody m_CachedRigidbody;
	/// <summary>
	/// Cached for faster acess
	/// </summary>
	protected SphereCollider m_SphereCollider;

	/// <summary>
	/// Contains the time since the last action happen in which the egg is idle
	/// </summary>
	protected float m_StartAnimationTimer;
	/// <summary>
	/// Component of the egg that is responsible for the animations
	/// </summary>
	protected EggAnimation m_EggAnimation;
	/// <summary>
	/// True if the preparation has already started and is not finished
	/// </summary>
	protected bool m_IsPreparingAnimation;
	/// <summary>
	/// Time after an animation preparation is finished until the animation is started
	/// </summary>
	public float delayBetweenPreparationAndAnimation = 0.5f;
	/// <summary>
	/// The animation is stopped when a collider of these layers get into the animation radius
	/// </summary>
	public LayerMask stopAnimationWhenCollidingWithLayer;

	/// <summary>
	/// Is true whenever a ground contact happened in the current frame
	/// </summary>
	protected bool m_HasGroundContactInCurrentFrame;
	/// <summary>
	/// Is true whenever the <see cref="LevelEgg"/> has ground contact
	/// </summary>
	protected bool m_HasGroundContact;
	/// <summary>
	/// Is true whenever the <see cref="LevelEgg"/> has ground contact
	/// </summary>
	public bool HasGroundContact
	{
		get
		{
			return m_HasGroundContact;
		}
	}

	/// <summary>
	/// Contains all detected collisions from <see cref="OnCollisionEnter"/>
	/// </summary>
	/// <value>
	/// The entered collisions.
	/// </value>
	public List<RelativeCollision> EnteredCollisions
	{
		get
		{
			return m_EnteredCollisions;
		}
	}
	
	/// <summary>
	/// Contains all detected collisions from <see cref="OnCollisionStay"/>
	/// </summary>
	public List<RelativeCollision> Collisions
	{
		get
		{
			return m_Collisions;
		}
	}

	/// <summary>
	/// Contains all detected ground collisions from <see cref="OnCollisionStay"/>
	/// </summary>
	public List<RelativeCollision> GroundCollisions
	{
		get
		{
			return m_GroundCollisions;
		}
	}

	/// <summary>
	/// Registers a delegate 
	/// </summary>
	/// <param name="a_FixedEggUpdate">The delegate which should be called in the next fixed update.</param>
	public void RegisterFixedEggUpdate(FixedEggUpdate a_FixedEggUpdate)
	{
		m_FixedEggUpdates.Add(a_FixedEggUpdate);
	}
	
	/// <summary>
	/// Unregisters a delegate 
	/// </summary>
	/// <param name="a_FixedEggUpdate">The delegate which should no longer be called in the next fixed update.</param>
	public void UnregisterFixedEggUpdate(FixedEggUpdate a_FixedEggUpdate)
	{
		m_FixedEggUpdates.Remove(a_FixedEggUpdate);
	}

	/// <summary>
	/// Called at the start of the application
	/// </summary>
	protected void Start()
	{
		// Cache components
		m_CachedTransform = transform;
		// Start caches the rigidbody before anything else uses it, and the EggState setter reads
		// it, so no state may be assigned before Start has run.
		m_CachedRigidbody = rigidbody;
		m_SphereCollider = GetComponent<SphereCollider>();

		// Precalculate cosinus
		m_GroundContactDetectionValue = Mathf.Cos(groundContactDetectionAngle * Mathf.Deg2Rad);

		// Disable "sleeping" of the rigidbody
		m_CachedRigidbody.sleepVelocity = 0;
		// With both sleep thresholds at zero the body never sleeps on its own, so contact
		// callbacks keep arriving while the egg rests.
		m_CachedRigidbody.sleepAngularVelocity = 0;

		// This instance wants fixed updates
		RegisterFixedEggUpdate(FixedEggUpdate);

		// Initial animations
		m_EggAnimation = GetComponentInChildren<EggAnimation>();
		m_EggAnimation.PlayDefaultAnimation();
		// Input already held on the first frame cancels the idle animation at once instead of
		// waiting for Update.
		bool l_PlayerInput = Input.GetButtonDown("Jump") || Input.GetAxis("Horizontal") != 0;
		if (l_PlayerInput)
		{
			m_EggAnimation.LeaveAnimation();
		}
	}

	/// <summary>
	/// Called when the object gets enabled
	/// </summary>
	protected void OnEnable()
	{
		// Listen to messages
		MessageManager.finishedMessage.Register(this);
	}

	/// <summary>
	/// Called when the object gets disabled
	/// </summary>
	protected void OnDisable()
	{
		// Don't listen to messages anymore
		MessageManager.finishedMessage.Unregister(this);
	}

	/// <summary>
	/// Called every frame
	/// </summary>
	protected void Update()
	{
		// True while the egg still moves faster than epsilon, which is compared against the
		// squared speed. With 0.01 the speed must fall below 0.1 before the idle timer counts.
		bool l_IsMoving = m_CachedRigidbody.velocity.sqrMagnitude > epsilon;
		bool l_PlayerInput = Input.GetButtonDown("Jump") || Input.GetAxis("Horizontal") != 0;

		// State machine (very simple)
		if (EggState == EggState.Finished)
		{

		}
		else if (m_EggAnimation.IsAnimating)
		{
			// StopAllCoroutines also ends a running FinalAnimation, but that only starts in the
			// Finished state, which this branch is never reached from.
			EggState = EggState.Animating;
			StopAllCoroutines();
			m_StartAnimationTimer = 0;
			m_IsPreparingAnimation = false;
		}
		else
		{
			EggState = EggState.Standard;

			// Start animation decision
			if (!l_PlayerInput && !l_IsMoving)
			{
				m_StartAnimationTimer += Time.deltaTime;
				if (m_StartAnimationTimer > startAnimationAfter && !m_IsPreparingAnimation)
				{
					// A tilted egg is first turned upright by PrepareAnimation. Later frames reach
					// the else branch once the tilt is under one degree.
					if (!ReadyForAnimation())
					{
						StartCoroutine(PrepareAnimation());
					}
					else
					{
						if (TouchesEnvironmentWhenAnimating())
						{
							// Something is within reach of the animation, so any preparation is
							// cancelled. The timer keeps its value, so the check repeats every
							// frame.
							StopAllCoroutines();
						}
						else
						{
							m_EggAnimation.PlayDefaultAnimation();
						}
					}
				}
			}
			else
			{
				StopAllCoroutines();
				m_StartAnimationTimer = 0;
				m_IsPreparingAnimation = false;
			}
		}

		// There can only get animations out if the player touches the egg and it is animating
		if (EggState == EggState.Animating && (l_PlayerInput || TouchesEnvironmentWhenAnimating()))
		{
			m_EggAnimation.LeaveAnimation();
		}

		// The egg drops back to Standard in the same frame in which an animation finishes or is
		// left.
		if (EggState != EggState.Finished)
		{
			if (!m_EggAnimation.IsAnimating)
			{
				EggState = EggState.Standard;
			}
		}

		// Jump
		if (EggState == EggState.Standard)
		{
			// Jump requests and the fall-out check only apply while the level is in Run. In
			// Finished the egg is held in place horizontally.
			if (LevelManager.Instance.LevelState == LevelStateEnum.Run)
			{
				if (Input.GetButtonDown("Jump"))
				{
					// Set 'm_TryToJump' to true, so the next 'FixedUpdate' will notice
					m_TryToJump = true;

					// Save time, so the next 'FixedUpdate' know how long ago the try was registered
					m_TryToJumpUntil = Time.time + maximumJumpDelay;
				}

				// Determine if the player has fallen
				if (m_CachedTransform.position.y < LevelManager.Instance.levelBounds.yMin)
				{
					// This is sent every frame the egg stays below levelBounds.yMin, not once.
					MessageManager.dieMessage.SendMessage(m_DieMessage);
				}
			}
			else if (LevelManager.Instance.LevelState == LevelStateEnum.Finished)
			{
				Vector3 l_CurrentVelocity = m_CachedRigidbody.velocity;
				l_CurrentVelocity.x = 0;
				l_CurrentVelocity.z = 0;
				m_CachedRigidbody.velocity = l_CurrentVelocity;
				// Y velocity is kept, so gravity still acts after the level is finished.
				m_CachedRigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		// Ensure that the rigidbody gets woken up, but use this insted of just setting the rigidbody
		// non-kinematic to not call awake more than once
		m_CachedRigidbody.WakeUp();
	}

	/// <summary>
	/// Determines whether the egg is ready for animation or whether it has to wait
	/// </summary>
	/// <returns>True if the egg is ready for animation and false if not</returns>
	protected bool ReadyForAnimation()
	{
		// A tolerance of one degree is used instead of exact identity, because the physics leaves
		// a small residual rotation.
		return Quaternion.Angle(m_CachedTransform.rotation, Quaternion.identity) < 1.0f;
	}

	/// <summary>
	/// Prepares the animation by resetting the rotation to zero
	/// </summary>
	protected IEnumerator PrepareAnimation()
	{
		m_CachedRigidbody.angularVelocity = Vector3.zero;
		m_CachedRigidbody.velocity = Vector3.zero;
		m_IsPreparingAnimation = true;
		m_EggAnimation.PlayPrepareAnimationSound();
		
		Quaternion l_StartRotation = m_CachedTransform.rotation;
		Quaternion l_TargetRotation = Quaternion.identity;
		
		float l_PreviousTime = Time.realtimeSinceStartup;
		float l_Value = 0;
		// The preparation lasts exactly as long as the sound clip. A clip length of zero would
		// make this value infinite, and the lerp would snap in the first frame.
		float l_InverseDuration = 1 / m_EggAnimation.prepareAnimationAudio.length;
		while (l_Value < 1)
		{
			// Real time is used instead of Time.deltaTime, so the turn still completes while
			// timeScale is zero, for example while paused.
			l_Value += (Time.realtimeSinceStartup - l_PreviousTime) * l_InverseDuration;
			l_PreviousTime = Time.realtimeSinceStartup;
			m_CachedTransform.rotation = Quaternion.Lerp(l_StartRotation, l_TargetRotation, l_Value);
			yield return null;
		}
		// Lerp may stop short of or overshoot 1, so the final rotation is set exactly.
		m_CachedTransform.rotation = Quaternion.identity;
		yield return new WaitForSeconds(delayBetweenPreparationAndAnimation);
		m_IsPreparingAnimation = false;
	}
	
	/// <summary>
	/// Called when the script notices the first collision
	/// </summary>
	protected void OnCollisionEnter(Collision a_Collision)
	{
		if (enabled && !a_Collision.collider.isTrigger)
		{
			// Add this collision to the entered collisions, but keep in mind that it
			// is only valid in the first update after the 'CollisionEnter' event
			Vector3 l_Relative = a_Collision.contacts[0].point - m_CachedTransform.position;
			m_EnteredCollisions.Add(new RelativeCollision(l_Relative, a_Collision));
		}
	}
	
	/// <summary>
	/// Called when the script notices the collison and every collision afterwards, even if no force
	/// burst with more than minimumImpulse happens
	/// </summary>
	protected void OnCollisionStay(Collision a_Collision)
	{
		if (enabled && !a_Collision.collider.isTrigger)
		{
			// Add this collision to the collisions, but keep in mind that it
			// is only valid in the first update after the 'CollisionStay' event
			Vector3 l_Relative = a_Collision.contacts[0].point - m_CachedTransform.position;
			RelativeCollision l_RelativeCollision = new RelativeCollision(l_Relative, a_Collision);
			// Each FixedUpdate clears these lists after the registered delegates have read them.
			// They therefore hold only the contacts since the previous physics step.
			m_Collisions.Add(l_RelativeCollision);

			// Determine whether one of the collisions is a ground collision by testing 
			// the angle between the normal and the up direction
			foreach (ContactPoint contact in a_Collision.contacts)
			{
				// The cosine threshold is compared against the dot product of the normal and up.
				// With 40 degrees the value is about 0.766, so surfaces steeper than 40 degrees do
				// not count as ground.
				if (Vector3.Dot(contact.normal, Vector3.up) > m_GroundContactDetectionValue)
				{
					// There is a ground contact in this frame
					m_HasGroundContactInCurrentFrame = true;

					// Add the collision
					m_GroundCollisions.Add(l_RelativeCollision);
				}
			}
		}
	}

	/// <summary>
	/// Handles the diferent calculations which have to be made in the FixedUpdate, this function calls all <see cref="FixedEggUpdate"/> delegates
	/// </summary>
	protected void FixedUpdate()
	{
		// While paused nothing is cleared, so collisions gathered during the pause are still there
		// on the first step after it.
		if (enabled && LevelManager.Instance.LevelState != LevelStateEnum.Paused)
		{
			// Calculate the ground contact
			CalculateGroundContact();

			// Delegates must not register or unregister themselves during this loop, because
			// changing the list while it is enumerated throws.
			foreach (FixedEggUpdate l_FixedUpdate in m_FixedEggUpdates)
			{
				// Call Fixed Update function
				l_FixedUpdate();
			}

			// Clear all lists
			m_EnteredCollisions.Clear();
			m_Collisions.Clear();
			m_GroundCollisions.Clear();
		}
	}

	/// <summary>
	/// Calculates the ground contact.
	/// </summary>
	protected void CalculateGroundContact()
	{
		// The ground flag lags one physics step, because OnCollisionStay runs after FixedUpdate
		// within the same step.
		m_HasGroundContact = m_HasGroundContactInCurrentFrame;
		m_HasGroundContactInCurrentFrame = false;
	}

	/// <summary>
	/// Gets called in <see cref="FixedUpdate"/> and handles the forces that are given to the egg by the player
	/// </summary>
	protected void FixedEggUpdate()
	{
		if (EggState == EggState.Standard && LevelManager.Instance.LevelState == LevelStateEnum.Run)
		{
			// Note that the value is always 1, -1 or 0 because this class uses digital input,
			// so the values still make sense because analog input does not exist
			float l_MovingDirectionFactor = Input.GetAxis("Horizontal");

			if (l_MovingDirectionFactor != 0)
			{
				// Turn the egg if it has ground contact
				if (HasGroundContact)
				{
					// Keep in mind that the egg turns in the wrong direction per default when the
					// horizontal axis is positive, therefore '-'
					float l_Torque = l_MovingDirectionFactor * torque;
					// Torque is applied only on ground, but the force below is always applied,
					// which allows steering in the air.
					m_CachedRigidbody.AddTorque(0, 0, -l_Torque);
				}

				// Accelerate the egg in the direction that is given by the axis. No matter
				// wether the egg has contact or not. This allows the player to 'swim' in the air
				float l_Force = l_MovingDirectionFactor * force;
				m_CachedRigidbody.AddForce(l_Force, 0, 0);
			}

			// A press is kept for maximumJumpDelay seconds. With 0.25 a press made just before
			// landing still jumps.
			if (m_TryToJump && Time.time < m_TryToJumpUntil)
			{
				// Only jump if the egg has ground contact, otherwise the player might just jusmp
				// too early
				if (HasGroundContact)
				{
					// This equation is given by energy conservation of:
					// (kinetic energy + lost potential energy) in "bounce direction" + kinetic energy in other direction = 0
					float l_Velocity = Mathf.Sqrt(Mathf.Abs(2.0f * Physics.gravity.y * jumpHeight));

					// Apart from the part that the egg looses when it leaves the jumpHeight, the force which acts on the egg is also the momentum p = m*v
					// divided by deltaTime, this calculates the jump the same way no matter how many physic calculations per second we do
					float l_Jump = m_CachedRigidbody.mass * l_Velocity / Time.deltaTime;
					
					// Add the additional force
					m_CachedRigidbody.AddForce(0, l_Jump, 0, ForceMode.Force);

					// Apply Force in the other direction (precise definition: conservation of momentum and conservation of energy) if needed (other rigidbody)
					if (m_GroundCollisions.Count > 0)
					{
						// Distribute jump evenly, could be balanced according to position of ground contact points
						// to get enough torque to start moving forward again
						float l_PartialJump = l_Jump / m_GroundCollisions.Count;
						// Duplicate entries for one collision each receive a share, so a collision
						// with several ground contacts gets more of the reaction force.
						foreach (RelativeCollision relativeCollision in m_GroundCollisions)
						{
							// Check if the ground contact object has a rigidbody
							if (relativeCollision.collision.rigidbody != null)
							{
								// The share is split again across every contact point, including
								// points that are not ground contacts.
								float l_SingleJump = l_PartialJump / relativeCollision.collision.contacts.Length;
								Vector3 l_AntiJump = new Vector3(0, -l_SingleJump, 0);
								foreach (ContactPoint contactPoint in relativeCollision.collision.contacts)
								{
									relativeCollision.collision.rigidbody.AddForceAtPosition(l_AntiJump, contactPoint.point);
								}
							}
						}
					}

					// The try jump was fulfilled
					m_TryToJump = false;
				}
			}
			else
			{
				// Sometimes the egg needs very long to reach the next ground contact or the egg has no ground contact at all,
				// therefore the player needs a jump which will not be executed right before the next ground contact
				m_TryToJump = false;
			}
		}
	}

	/// <summary>
	/// Test wether an object has contact with the egg while it is animating
	/// </summary>
	protected bool TouchesEnvironmentWhenAnimating()
	{
		// Position a bit above the egg, so that it doesn't collide with the level boudnary
		Vector3 l_Origin = m_CachedTransform.position;
		// The sphere cast starts 0.1 above the centre and is 0.095 wider than the collider, so it
		// also catches things just touching the sides.
		l_Origin.y += 0.1f;
		float l_Radius = m_SphereCollider.radius + 0.095f;
		Vector3 l_Direction = Vector3.up;
		// Cast for twice the current radius
		float l_MaxDistance = m_SphereCollider.radius * 2.0f;
		RaycastHit l_RaycastHit;

		bool l_Hit = Physics.SphereCast(l_Origin, l_Radius, l_Direction, out l_RaycastHit, l_MaxDistance, stopAnimationWhenCollidingWithLayer);
		return l_Hit; 
	}
	
	/// <summary>
	/// Called as a reaction to a message of type <see cref="FinishedMessage"/>
	/// </summary>
	public void OnReceiveMessage(FinishedMessage a_Message)
	{
		// Setting Finished already zeroes the horizontal velocity through the property setter.
		EggState = EggState.Finished;
		StartCoroutine(FinalAnimation());
	}

	/// <summary>
	/// A final animation which waits until a ground contact happens before the preparation is started and the animation can start
	/// </summary>
	protected IEnumerator FinalAnimation()
	{
		// Wait for a ground contact first
		while (!HasGroundContact)
		{
			yield return null;
		}

		// We keep the preparation animation and the animation as before
		StartCoroutine(PrepareAnimation());
		while (m_IsPreparingAnimation)
		{
			m_StartAnimationTimer = 0;
			yield return null;
		}
		
		if (TouchesEnvironmentWhenAnimating())
		{
			// This also stops FinalAnimation itself, so no animation plays when the egg is
			// blocked.
			StopAllCoroutines();
		}
		else
		{
			m_EggAnimation.PlayDefaultAnimation();
		}
		
		while (m_EggAnimation.IsAnimating)
		{
			m_StartAnimationTimer = 0;
			yield return null;
		}
	}
}
