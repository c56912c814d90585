/*
 * Averages frames per second over a window of at least fpsMeasuringDelta seconds, then publishes
 * the result and restarts the count.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    public float fpsMeasuringDelta = 1.0f;
    protected float m_TimePassed;
    protected int m_FrameCount;
    protected float m_FPS;

    public float FPS
    {
        get
        {
            return m_FPS;
        }
    }

    protected void Start()
    {
        m_TimePassed = 0.0f;
    }

    protected void Update()
    {
        m_FrameCount++;
        m_TimePassed += Time.deltaTime;
        if (m_TimePassed > fpsMeasuringDelta)
        {
            // For example, 61 frames in 1.02 s give about 59.8.
            m_FPS = m_FrameCount / m_TimePassed;
            m_TimePassed = 0.0f;
            m_FrameCount = 0;
        }
    }
}
