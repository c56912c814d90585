/*
 * Abstract MonoBehaviour base whose subclasses supply initialization and unlock-sound playback.
 */
using UnityEngine;

public abstract class MapSound : MonoBehaviour
{
    public abstract void Initialize();
    public abstract void PlayUnlockSound();
}
