/*
 * Adds an FPSCounter at start with the chosen measuring interval, then shows its FPS value as a
 * label on each GUI pass.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
	
	protected FPSCounter m_FPSCounter;
	
	public float fpsMeasuringDelta = 1.0f;
	
	protected void Start()
	{
		m_FPSCounter = gameObject.AddComponent(typeof(FPSCounter)) as FPSCounter;
		m_FPSCounter.fpsMeasuringDelta = fpsMeasuringDelta;
	}
	
	protected void OnGUI()
	{
		GUILayout.Label("FPS: " + m_FPSCounter.FPS.ToString());
	}
}
