// Stands in for the Unity engine: physics state holders and ray casts. Nothing is simulated: bodies are not moved,
// and contacts come from the host.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// How AddForce applies its force.
	/// </summary>
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange,
	}

	/// <summary>
	/// A body's velocities and mass; forces change the velocities, nothing moves the body.
	/// </summary>
	public class Rigidbody : Component
	{
		/// <summary>
		/// Linear velocity.
		/// </summary>
		public Vector3 velocity;

		/// <summary>
		/// Angular velocity in radians per second.
		/// </summary>
		public Vector3 angularVelocity;

		/// <summary>
		/// Mass.
		/// </summary>
		public float mass = 1.0f;

		/// <summary>
		/// Whether only the transform moves it.
		/// </summary>
		public bool isKinematic;

		/// <summary>
		/// Whether gravity would act on it.
		/// </summary>
		public bool useGravity = true;

		/// <summary>
		/// Centre of mass in local space.
		/// </summary>
		public Vector3 centerOfMass;

		/// <summary>
		/// Linear speed below which it would sleep.
		/// </summary>
		public float sleepVelocity = 0.14f;

		/// <summary>
		/// Angular speed below which it would sleep.
		/// </summary>
		public float sleepAngularVelocity = 0.14f;

		/// <summary>
		/// Changes the velocity by the force over the mass for one physics step (ForceMode.Force).
		/// </summary>
		public void AddForce(Vector3 a_Force, ForceMode a_Mode = ForceMode.Force)
		{
			velocity += VelocityChange(a_Force, a_Mode);
		}

		/// <summary>
		/// AddForce of the vector (x, y, z).
		/// </summary>
		public void AddForce(float a_X, float a_Y, float a_Z, ForceMode a_Mode = ForceMode.Force)
		{
			AddForce(new Vector3(a_X, a_Y, a_Z), a_Mode);
		}

		/// <summary>
		/// AddTorque of the vector (x, y, z).
		/// </summary>
		public void AddTorque(float a_X, float a_Y, float a_Z, ForceMode a_Mode = ForceMode.Force)
		{
			AddTorque(new Vector3(a_X, a_Y, a_Z), a_Mode);
		}

		/// <summary>
		/// Changes the angular velocity likewise.
		/// </summary>
		public void AddTorque(Vector3 a_Torque, ForceMode a_Mode = ForceMode.Force)
		{
			angularVelocity += VelocityChange(a_Torque, a_Mode);
		}

		/// <summary>
		/// The force, and the torque it makes about the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 a_Force, Vector3 a_Position, ForceMode a_Mode = ForceMode.Force)
		{
			AddForce(a_Force, a_Mode);
			AddTorque(Vector3.Cross(a_Position - transform.TransformPoint(centerOfMass), a_Force), a_Mode);
		}

		/// <summary>
		/// Wakes the body (it never sleeps here).
		/// </summary>
		public void WakeUp()
		{
		}

		private Vector3 VelocityChange(Vector3 a_Force, ForceMode a_Mode)
		{
			switch (a_Mode)
			{
				case ForceMode.Acceleration: return a_Force * Time.fixedDeltaTime;
				case ForceMode.Impulse: return a_Force / mass;
				case ForceMode.VelocityChange: return a_Force;
			}
			return a_Force / mass * Time.fixedDeltaTime;
		}
	}

	/// <summary>
	/// A collider: its trigger flag and, for the ray casts, its shape.
	/// </summary>
	public class Collider : Component
	{
		/// <summary>
		/// Whether it is a trigger.
		/// </summary>
		public bool isTrigger;

		/// <summary>
		/// Its surface.
		/// </summary>
		public PhysicMaterial sharedMaterial;
		private bool m_Enabled = true;

		/// <summary>
		/// Disabled colliders are not hit.
		/// </summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>
		/// The GameObject's Rigidbody, or null.
		/// </summary>
		public Rigidbody attachedRigidbody
		{
			get { return rigidbody; }
		}

		/// <summary>
		/// The distance along the ray to the shape grown by a_Radius, or a negative number when it is missed.
		/// </summary>
		internal virtual float Intersect(Ray a_Ray, float a_Radius)
		{
			return -1.0f;
		}
	}

	/// <summary>
	/// A collider's surface: friction and bounce.
	/// </summary>
	public class PhysicMaterial : Object
	{
	}

	/// <summary>
	/// A sphere collider.
	/// </summary>
	public class SphereCollider : Collider
	{
		/// <summary>
		/// Centre in local space.
		/// </summary>
		public Vector3 center;

		/// <summary>
		/// Radius in local space.
		/// </summary>
		public float radius = 0.5f;

		internal override float Intersect(Ray a_Ray, float a_Radius)
		{
			Vector3 l_Scale = transform.lossyScale;
			float l_Radius = radius * Mathf.Max(Mathf.Abs(l_Scale.x), Mathf.Abs(l_Scale.y), Mathf.Abs(l_Scale.z)) + a_Radius;
			Vector3 l_ToCenter = transform.TransformPoint(center) - a_Ray.origin;
			float l_Along = Vector3.Dot(l_ToCenter, a_Ray.direction);
			float l_Squared = l_Radius * l_Radius - (l_ToCenter.sqrMagnitude - l_Along * l_Along);
			if (l_Squared < 0.0f)
			{
				return -1.0f;
			}
			// As in Unity, a cast that starts inside the shape does not hit it.
			float l_Half = Mathf.Sqrt(l_Squared);
			return l_Along - l_Half >= 0.0f ? l_Along - l_Half : -1.0f;
		}
	}

	/// <summary>
	/// A box collider.
	/// </summary>
	public class BoxCollider : Collider
	{
		/// <summary>
		/// Centre in local space.
		/// </summary>
		public Vector3 center;

		/// <summary>
		/// Size in local space.
		/// </summary>
		public Vector3 size = Vector3.one;

		internal override float Intersect(Ray a_Ray, float a_Radius)
		{
			Vector3 l_Origin = transform.InverseTransformPoint(a_Ray.origin);
			Vector3 l_Direction = transform.InverseTransformPoint(a_Ray.origin + a_Ray.direction) - l_Origin;
			Vector3 l_Scale = transform.lossyScale;
			float l_Near = float.MinValue;
			float l_Far = float.MaxValue;
			for (int i = 0; i < 3; ++i)
			{
				float l_Extent = 0.5f * size[i] + a_Radius / Mathf.Max(Mathf.Abs(l_Scale[i]), 1e-6f);
				float l_Min = center[i] - l_Extent;
				float l_Max = center[i] + l_Extent;
				if (Mathf.Abs(l_Direction[i]) < 1e-9f)
				{
					if (l_Origin[i] < l_Min || l_Origin[i] > l_Max)
					{
						return -1.0f;
					}
					continue;
				}
				float l_T1 = (l_Min - l_Origin[i]) / l_Direction[i];
				float l_T2 = (l_Max - l_Origin[i]) / l_Direction[i];
				l_Near = Mathf.Max(l_Near, Mathf.Min(l_T1, l_T2));
				l_Far = Mathf.Min(l_Far, Mathf.Max(l_T1, l_T2));
				if (l_Near > l_Far)
				{
					return -1.0f;
				}
			}
			return l_Near >= 0.0f ? l_Near : -1.0f;
		}
	}

	/// <summary>
	/// A mesh collider (not hit by the ray casts).
	/// </summary>
	public class MeshCollider : Collider
	{
	}

	/// <summary>
	/// A half-line.
	/// </summary>
	public struct Ray
	{
		/// <summary>
		/// Where it starts.
		/// </summary>
		public Vector3 origin;
		private Vector3 m_Direction;

		/// <summary>
		/// A ray from a_Origin along a_Direction (normalized).
		/// </summary>
		public Ray(Vector3 a_Origin, Vector3 a_Direction)
		{
			origin = a_Origin;
			m_Direction = a_Direction.normalized;
		}

		/// <summary>
		/// Its unit direction.
		/// </summary>
		public Vector3 direction
		{
			get { return m_Direction; }
			set { m_Direction = value.normalized; }
		}

		/// <summary>
		/// The point a_Distance along it.
		/// </summary>
		public Vector3 GetPoint(float a_Distance)
		{
			return origin + m_Direction * a_Distance;
		}
	}

	/// <summary>
	/// What a ray cast hit.
	/// </summary>
	public struct RaycastHit
	{
		/// <summary>
		/// Where the ray hit.
		/// </summary>
		public Vector3 point;

		/// <summary>
		/// How far along the ray.
		/// </summary>
		public float distance;

		/// <summary>
		/// The collider hit.
		/// </summary>
		public Collider collider;

		/// <summary>
		/// The mesh triangle hit (mesh colliders only).
		/// </summary>
		public int triangleIndex;

		/// <summary>
		/// The hit collider's Transform.
		/// </summary>
		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	/// <summary>
	/// A contact of a collision, as the host builds it.
	/// </summary>
	public struct ContactPoint
	{
		/// <summary>
		/// Where the contact is.
		/// </summary>
		public Vector3 point;

		/// <summary>
		/// The contact normal.
		/// </summary>
		public Vector3 normal;
	}

	/// <summary>
	/// A collision, as the host builds it.
	/// </summary>
	public class Collision
	{
		/// <summary>
		/// The other collider.
		/// </summary>
		public Collider collider;

		/// <summary>
		/// The relative velocity of the two.
		/// </summary>
		public Vector3 relativeVelocity;

		/// <summary>
		/// The sum of the impact forces.
		/// </summary>
		public Vector3 impactForceSum;

		/// <summary>
		/// The contacts.
		/// </summary>
		public ContactPoint[] contacts = new ContactPoint[0];

		/// <summary>
		/// The other collider's GameObject.
		/// </summary>
		public GameObject gameObject
		{
			get { return collider == null ? null : collider.gameObject; }
		}

		/// <summary>
		/// The other collider's Transform.
		/// </summary>
		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}

		/// <summary>
		/// The other collider's Rigidbody, or null.
		/// </summary>
		public Rigidbody rigidbody
		{
			get { return collider == null ? null : collider.attachedRigidbody; }
		}
	}

	/// <summary>
	/// Ray casts against the enabled sphere and box colliders.
	/// </summary>
	public static class Physics
	{
		internal static List<KeyValuePair<Collider, Collider>> s_IgnoredPairs = new List<KeyValuePair<Collider, Collider>>();

		/// <summary>
		/// (0, -9.81, 0).
		/// </summary>
		public static Vector3 gravity = new Vector3(0.0f, -9.81f, 0.0f);

		/// <summary>
		/// The nearest hit along the ray within a_Distance on the mask's layers.
		/// </summary>
		public static bool Raycast(Ray a_Ray, out RaycastHit a_Hit, float a_Distance = Mathf.Infinity, int a_LayerMask = -1)
		{
			return Cast(a_Ray, 0.0f, out a_Hit, a_Distance, a_LayerMask);
		}

		/// <summary>
		/// The nearest hit along the ray within a_Distance on the mask's layers.
		/// </summary>
		public static bool Raycast(Vector3 a_Origin, Vector3 a_Direction, out RaycastHit a_Hit, float a_Distance = Mathf.Infinity, int a_LayerMask = -1)
		{
			return Cast(new Ray(a_Origin, a_Direction), 0.0f, out a_Hit, a_Distance, a_LayerMask);
		}

		/// <summary>
		/// The nearest hit of a sphere of a_Radius swept along the ray.
		/// </summary>
		public static bool SphereCast(Ray a_Ray, float a_Radius, out RaycastHit a_Hit, float a_Distance = Mathf.Infinity, int a_LayerMask = -1)
		{
			return Cast(a_Ray, a_Radius, out a_Hit, a_Distance, a_LayerMask);
		}

		/// <summary>
		/// The nearest hit of a sphere of a_Radius swept from a_Origin along a_Direction.
		/// </summary>
		public static bool SphereCast(Vector3 a_Origin, float a_Radius, Vector3 a_Direction, out RaycastHit a_Hit, float a_Distance = Mathf.Infinity, int a_LayerMask = -1)
		{
			return Cast(new Ray(a_Origin, a_Direction), a_Radius, out a_Hit, a_Distance, a_LayerMask);
		}

		/// <summary>
		/// Records that the two colliders ignore each other.
		/// </summary>
		public static void IgnoreCollision(Collider a_Collider1, Collider a_Collider2, bool a_Ignore = true)
		{
			s_IgnoredPairs.RemoveAll(l_Pair => (l_Pair.Key == a_Collider1 && l_Pair.Value == a_Collider2) || (l_Pair.Key == a_Collider2 && l_Pair.Value == a_Collider1));
			if (a_Ignore)
			{
				s_IgnoredPairs.Add(new KeyValuePair<Collider, Collider>(a_Collider1, a_Collider2));
			}
		}

		/// <summary>
		/// Whether the two colliders were told to ignore each other.
		/// </summary>
		public static bool GetIgnoreCollision(Collider a_Collider1, Collider a_Collider2)
		{
			return s_IgnoredPairs.Exists(l_Pair => (l_Pair.Key == a_Collider1 && l_Pair.Value == a_Collider2) || (l_Pair.Key == a_Collider2 && l_Pair.Value == a_Collider1));
		}

		private static bool Cast(Ray a_Ray, float a_Radius, out RaycastHit a_Hit, float a_Distance, int a_LayerMask)
		{
			a_Hit = new RaycastHit();
			a_Hit.distance = Mathf.Infinity;
			foreach (Collider l_Collider in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!l_Collider.enabled || (a_LayerMask & (1 << l_Collider.gameObject.layer)) == 0)
				{
					continue;
				}
				float l_Distance = l_Collider.Intersect(a_Ray, a_Radius);
				if (l_Distance >= 0.0f && l_Distance <= a_Distance && l_Distance < a_Hit.distance)
				{
					a_Hit.distance = l_Distance;
					a_Hit.point = a_Ray.GetPoint(l_Distance);
					a_Hit.collider = l_Collider;
				}
			}
			return a_Hit.collider != null;
		}
	}

	/// <summary>
	/// A joint's spring.
	/// </summary>
	public struct JointSpring
	{
		/// <summary>
		/// The spring force.
		/// </summary>
		public float spring;

		/// <summary>
		/// The angle it pulls to.
		/// </summary>
		public float targetPosition;
	}

	/// <summary>
	/// A joint's motor.
	/// </summary>
	public struct JointMotor
	{
	}

	/// <summary>
	/// A joint's limits in degrees.
	/// </summary>
	public struct JointLimits
	{
		/// <summary>
		/// The lower limit.
		/// </summary>
		public float min;

		/// <summary>
		/// The upper limit.
		/// </summary>
		public float max;
	}

	/// <summary>
	/// The base of the joints: what they hold.
	/// </summary>
	public class Joint : Component
	{
		/// <summary>
		/// The anchor in local space.
		/// </summary>
		public Vector3 anchor;

		/// <summary>
		/// The axis the body turns about, in local space; x by default.
		/// </summary>
		public Vector3 axis = Vector3.right;
	}

	/// <summary>
	/// A hinge: its motor, spring and limits.
	/// </summary>
	public class HingeJoint : Joint
	{
		/// <summary>
		/// The motor.
		/// </summary>
		public JointMotor motor;

		/// <summary>
		/// The spring.
		/// </summary>
		public JointSpring spring;

		/// <summary>
		/// The limits.
		/// </summary>
		public JointLimits limits;

		/// <summary>
		/// Whether the motor runs.
		/// </summary>
		public bool useMotor;

		/// <summary>
		/// Whether the spring pulls.
		/// </summary>
		public bool useSpring;

		/// <summary>
		/// Whether the limits hold.
		/// </summary>
		public bool useLimits;
	}

	/// <summary>
	/// How a configurable joint lets an axis move.
	/// </summary>
	public enum ConfigurableJointMotion
	{
		Locked,
		Limited,
		Free,
	}

	/// <summary>
	/// A joint whose six motions are set one by one.
	/// </summary>
	public class ConfigurableJoint : Joint
	{
		/// <summary>
		/// Motion along x.
		/// </summary>
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;

		/// <summary>
		/// Motion along y.
		/// </summary>
		public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;

		/// <summary>
		/// Motion along z.
		/// </summary>
		public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;

		/// <summary>
		/// Rotation about x.
		/// </summary>
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;

		/// <summary>
		/// Rotation about y.
		/// </summary>
		public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;

		/// <summary>
		/// Rotation about z.
		/// </summary>
		public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Free;

		/// <summary>
		/// Whether the axes are the world's.
		/// </summary>
		public bool configuredInWorldSpace;
	}
}
