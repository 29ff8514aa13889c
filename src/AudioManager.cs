using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds the FX and music volume settings; setting one tells every VolumeScaler of that type.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    // VolumeScaler starts at the same 0.5 before it hears from here.
    private float mFXVolume = 0.5f;
    private float mMusicVolume = 0.5f;

    public UnityEvent<float> FXVolumeChangedEvent = new UnityEvent<float>();
    public UnityEvent<float> MusicVolumeChangedEvent = new UnityEvent<float>();

    public float FXVolume
    {
        get { return mFXVolume; }
        set
        {
            mFXVolume = value;
            FXVolumeChangedEvent.Invoke(value);
        }
    }

    public float MusicVolume
    {
        get { return mMusicVolume; }
        set
        {
            mMusicVolume = value;
            MusicVolumeChangedEvent.Invoke(value);
        }
    }
}
