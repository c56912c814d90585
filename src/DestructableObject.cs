using UnityEngine;

/** <summary>
  * This script tins to a object which has a solid collider attached. 
  * The object has an impact value, witch can be ajusted in game via a editor variable or via script.
  * If the object has a solid collider attached and the marble collides with a specific speed the object destroys.
  * </summary>
  */
	public class DestructableObject : MonoBehaviour {
		/// <summary>
		/// The threshold is compared with a squared magnitude: 30 corresponds to an impact force
		/// sum of about 5.5.
		/// </summary>
		public float destructionSqrForce = 30f;
		
		/** <summary>
		  * Once the object collides with a another physics object.
		  * This function will check the impact of the collision.
		  * If the impact is large enough the object will destroy.
		  * </summary>
	      */
		protected void OnCollisionEnter(Collision a_Collision)
		{
			HandleCollisionImpact(a_Collision);
		}
		/// <summary>
		/// Stay is also checked, so a steady push that grows past the threshold breaks the object,
		/// not only the first hit.
		/// </summary>
		protected void OnCollisionStay(Collision a_Collision)
		{
			HandleCollisionImpact(a_Collision);
		}
		
		protected void HandleCollisionImpact(Collision a_Collision)
		{
			// Rough estimation of the impact by using the sum of the impact forces
			// The assumption is that the mass is equal to one.
			float impactValue = a_Collision.impactForceSum.sqrMagnitude;
			if (impactValue > destructionSqrForce)
			{
				Destroy(gameObject);
			}
		}
	}
