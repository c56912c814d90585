/*
 * Toggles the global mute flag when this object is clicked or M is pressed, and each frame shows
 * the sound-on or sound-off material to match.
 */
using UnityEngine;

public class GUISoundOnOff : FilteredCameraRaycast
{
    public Material soundOnMaterial;
    public Material soundOffMaterial;
    protected MeshRenderer m_MeshRenderer;

    public GUISoundOnOff()
    {
    }

    protected override void Start()
    {
        base.Start();

        m_MeshRenderer = GetComponentInChildren<MeshRenderer>();
    }

    protected void Update()
    {
        if (Input.GetButtonDown( "Fire1" ))
        {
            RaycastScreenPoint( Input.mousePosition );
            if (HitDetected)
            {
                // Only a hit on this exact GameObject counts, so a collider on a child object does
                // not toggle.
                if (Hit.collider.gameObject == this.gameObject)
                    AbstractAudioVolumeManager.Instance.IsMuted = !AbstractAudioVolumeManager.Instance.IsMuted;
            }
        }

        if (Input.GetKeyDown( KeyCode.M ))
        {
            AbstractAudioVolumeManager.Instance.IsMuted = !AbstractAudioVolumeManager.Instance.IsMuted;
        }

        // This is set every frame, so mute changes made elsewhere also show.
        if (AbstractAudioVolumeManager.Instance.IsMuted)
            m_MeshRenderer.material = soundOffMaterial;
        else
            m_MeshRenderer.material = soundOnMaterial;
    }
}
