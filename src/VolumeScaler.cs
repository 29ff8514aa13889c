/*
 * Sets an AudioSource's volume as the product of an AudioManager category volume, a local scale
 * and the source's starting volume. Awake subscribes to the FX or music change event according to
 * SoundType and applies the current value at once. SceneTransition moves the local scale through
 * SetVolumeScale during fades.
 */
using UnityEngine;

public class VolumeScaler : MonoBehaviour
{
    [SerializeField]
    private SoundType SoundType;
    AudioSource mAudioSource;
    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float mLocalVolumeScale = 1.0f;
    /// <summary>
    /// Stays 0.5 if SoundType matches neither case.
    /// </summary>
    float GlobalVolumeScale = 0.5f;
    float mVolume;

    public float LocalVolumeScale { get { return mLocalVolumeScale; } }

    void Awake()
    {
        mAudioSource = GetComponent<AudioSource>();
        // The inspector volume is kept as the base, so repeated updates do not compound.
        mVolume = mAudioSource.volume;

        switch (SoundType)
        {
            case SoundType.FX:
                Singleton<AudioManager>.Instance.FXVolumeChangedEvent.AddListener(OnVolumeChanged);
                OnVolumeChanged(Singleton<AudioManager>.Instance.FXVolume);
                break;
            case SoundType.Music:
                Singleton<AudioManager>.Instance.MusicVolumeChangedEvent.AddListener(OnVolumeChanged);
                OnVolumeChanged(Singleton<AudioManager>.Instance.MusicVolume);
                break;
            default:
                break;
        }
    }

    void OnVolumeChanged(float Volume)
    {
        GlobalVolumeScale = Volume;
        UpdateVolume();
    }

    public void UpdateVolume()
    {
        // Example: a base of 0.8, category 0.5 and local 1 give 0.4.
        mAudioSource.volume = GlobalVolumeScale * mLocalVolumeScale * mVolume;
    }

    public void SetVolumeScale(float Scale)
    {
        // Out-of-range scales are clamped, so 1.5 acts as 1.
        mLocalVolumeScale = Mathf.Clamp(Scale, 0.0f, 1.0f);
        UpdateVolume();
    }
}
