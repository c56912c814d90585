/*
 * Keeps one persistent component that maps SoundEnum values to AudioClips assigned in the
 * inspector. Awake claims the static instance and keeps it across scene loads, or destroys any
 * later copy. Start logs an error for each clip left unassigned, and GetSound returns the clip
 * matching the requested value.
 */
using UnityEngine;

/// <summary>
/// Serves resources for getting <see cref="AudioClip"/>s
/// </summary>
public class ExampleResourceManager : MonoBehaviour
{
    #region Fields

    public AudioClip                    killSound;
    public AudioClip                    healSound;

    #endregion

    #region Methods

    /// <summary>
    /// Returns null for any value other than KillSound and HealSound, and also when the matching
    /// field was left unassigned.
    /// </summary>
    public AudioClip GetSound(SoundEnum a_Sound)
    {
        AudioClip l_Sound = null;

        switch (a_Sound)
        {
            case SoundEnum.KillSound:
                l_Sound = killSound;
                break;
            case SoundEnum.HealSound:
                l_Sound = healSound;
                break;
            default:
                break;
        }

        return l_Sound;
    }

    #endregion

    #region Singleton

    static private ExampleResourceManager   s_Instance = null;
    static public ExampleResourceManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    #endregion

    protected void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {// Only single instance allowed
            // The whole GameObject of the later copy is destroyed, so any other components on it
            // go with it.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Checks whether objects are correctly assigned.
    /// </summary>
    protected void Start()
    {
        if (killSound == null)
        {
            Debug.LogError("'killSound' is null!");
        }
        if (healSound == null)
        {
            Debug.LogError("'healSound' is null!");
        }
    }
}
