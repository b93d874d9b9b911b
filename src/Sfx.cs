/*
 * Plays named sound clips as one-shots through this object's single AudioSource. The volume is a
 * per-instance scale multiplied by the global sfxVolume on Example.comp. Start caches the source's
 * starting pitch, and Play restores it before each sound.
 */
using UnityEngine;

public class Sfx : MonoBehaviour
{
    private static Sfx _instance;
    public static Sfx instance
    {
        get {return _instance;}
    }

    public ObjectListAsset clips;
    private AudioSource _audioSource;
    private float _volumeScale = 1.0f;
    private float _defaultPitch = 1.0f;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Needs an AudioSource on the same object; a call to Play before Start runs would find
    /// _audioSource unset.
    /// </summary>
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _defaultPitch = _audioSource.pitch;
    }

    public void Play(string clipName)
    {
        // An unknown clip name returns null here, and then nothing plays.
        AudioClip clip = clips.GetObject<AudioClip>(clipName);
        if (clip != null)
        {
            float volumeScale = _volumeScale * Example.comp.sfxVolume;
            // Restoring the cached pitch stops a pitch set by PlayWithPitchAndVolume from carrying
            // over to this sound.
            _audioSource.pitch = _defaultPitch;
            _audioSource.PlayOneShot(clip, volumeScale);
        }
    }

    public void PlayWithPitchAndVolume(string clipName, float pitch, float vol)
    {
        AudioClip clip = clips.GetObject<AudioClip>(clipName);
        if (clip != null)
        {
            float volumeScale = _volumeScale * Example.comp.sfxVolume;
            _audioSource.PlayOneShot(clip, volumeScale * vol);
            _audioSource.pitch = pitch;
        }
    }

}
