/*
 * A camera follower that eases toward a goal position on each LateUpdate. The goal is the
 * CameraTarget's position plus its current height offset and scaled back distance, shifted by
 * clamped velocity look-ahead. It is then pushed so the view stays inside LevelManager's level
 * bounds. If SetCameraTarget runs before Start, startCameraTarget is not applied.
 */
using UnityEngine;

public class SmoothCameraTargetScrolling : MonoBehaviour
{
	public CameraTarget startCameraTarget;
	protected CameraTarget m_CameraTarget;
	protected Rigidbody m_TargetRigidbody;
	protected Transform m_Transform;
	protected Camera m_Camera;
	public float distance = 15.0f;
	public float springiness = 4.0f;
	
	protected void Start()
	{
		m_Transform = transform;
		m_Camera = camera;
		if (m_CameraTarget == null)
			SetCameraTarget(startCameraTarget);
	}
	
	public void SetCameraTarget(CameraTarget a_CameraTarget)
	{
		m_CameraTarget = a_CameraTarget;
		if (m_CameraTarget != null)
			m_TargetRigidbody = m_CameraTarget.rigidbody;
	}
	
	protected void LateUpdate()
	{
		if (m_CameraTarget != null)
		{
			Vector3 l_GoalCameraPosition = CalculateGoalPosition();
			// Moves a fraction of the remaining gap each frame, e.g. deltaTime 0.02 and
			// springiness 4 move the camera 8% of the way.
			m_Transform.position = Vector3.Lerp(m_Transform.position, l_GoalCameraPosition, Time.deltaTime * springiness);
		}
	}
	
	protected Vector3 CalculateGoalPosition()
	{
		Vector3 l_GoalCameraPosition = m_CameraTarget.CachedTransform.position + new Vector3(0.0f, m_CameraTarget.CurrentCameraTargetAttributes.heightOffset, -distance * m_CameraTarget.CurrentCameraTargetAttributes.distanceModifier);
		
		Vector3 l_RigidbodyVelocity = m_TargetRigidbody.velocity;
		
		Vector3 l_VelocityPositionOffset = l_RigidbodyVelocity * m_CameraTarget.CurrentCameraTargetAttributes.velocityLookAhead;
		l_VelocityPositionOffset.x = Mathf.Clamp(l_VelocityPositionOffset.x, -m_CameraTarget.CurrentCameraTargetAttributes.maximumLookAhead.x, m_CameraTarget.CurrentCameraTargetAttributes.maximumLookAhead.x);
		l_VelocityPositionOffset.y = Mathf.Clamp(l_VelocityPositionOffset.y, -m_CameraTarget.CurrentCameraTargetAttributes.maximumLookAhead.y, m_CameraTarget.CurrentCameraTargetAttributes.maximumLookAhead.y);
		// Look-ahead never changes depth, so the camera-to-target distance comes only from
		// distance and distanceModifier.
		l_VelocityPositionOffset.z = 0.0f;
		
		l_GoalCameraPosition += l_VelocityPositionOffset;
		
		
		
		Vector3 l_CurrentCameraPosition = m_Transform.position;
		// The camera is moved to the goal for a moment so that viewport corners are measured from
		// there; it is put back below.
		m_Transform.position = l_GoalCameraPosition;
		
		Vector3 l_HardBoundsOffset = Vector3.zero;
		Vector3 l_CharacterCenterViewportPosition = m_Camera.WorldToViewportPoint(m_CameraTarget.CachedTransform.position);
		Vector3 l_ViewportUpperRight = m_Camera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, l_CharacterCenterViewportPosition.z));
		
		// Taking Min with zero allows only a leftward or downward push, e.g. xMax 100 and a right
		// edge at 103 give -3.
		l_HardBoundsOffset.x = Mathf.Min(LevelManager.Instance.levelBounds.xMax - l_ViewportUpperRight.x, 0.0f);
		l_HardBoundsOffset.y = Mathf.Min(LevelManager.Instance.levelBounds.yMax - l_ViewportUpperRight.y, 0.0f);
		l_GoalCameraPosition += l_HardBoundsOffset;
		
		m_Transform.position = l_GoalCameraPosition;
		// This is measured after the first push, so the lower-left correction wins when the view
		// is wider than the bounds.
		Vector3 l_ViewportLowerLeft = m_Camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, l_CharacterCenterViewportPosition.z));
		
		l_HardBoundsOffset.x = Mathf.Max(LevelManager.Instance.levelBounds.xMin - l_ViewportLowerLeft.x, 0.0f);
		l_HardBoundsOffset.y = Mathf.Max(LevelManager.Instance.levelBounds.yMin - l_ViewportLowerLeft.y, 0.0f);
		l_GoalCameraPosition += l_HardBoundsOffset;
		
		m_Transform.position = l_CurrentCameraPosition;
		
		return l_GoalCameraPosition;
	}
}
