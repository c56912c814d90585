/*
 * A trigger volume that gives any entering CameraTarget this zone's camera attributes and returns
 * the target to its defaults when it leaves.
 */
using UnityEngine;

public class SpecialCameraZone : MonoBehaviour
{
	public CameraTargetAttributes specialCameraTargetAttributes;
	
	protected void OnTriggerEnter(Collider a_Collider)
	{
		CameraTarget l_CameraTarget = a_Collider.GetComponent<CameraTarget>();
		if (l_CameraTarget != null)
			l_CameraTarget.ReplaceCameraTargetAttributes(specialCameraTargetAttributes);
	}
	
	protected void OnTriggerExit(Collider a_Collider)
	{
		CameraTarget l_CameraTarget = a_Collider.GetComponent<CameraTarget>();
		if (l_CameraTarget != null)
			l_CameraTarget.UseDefaultCameraTargetAttributes();
	}
}
