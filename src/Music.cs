/*
 * Plays background music from a clip list. Update restarts playback whenever the AudioSource
 * stops, picking the title track while Example.gameStatus is 0 and a random track that doesn't
 * repeat the last one otherwise. Volume is recomputed from the game's music volume before each
 * play or resume.
 */
using UnityEngine;

public class Music : MonoBehaviour
{

    static Music _instance;
    float _volumeScale = 1f;

    public static Music instance
    {
        get {
            return _instance;
        }

    }
    public ObjectListAsset clips;

    AudioSource _audioSource;

    static int _currentClipNum;

    void Awake()
    {
        _instance = this;

    }

    void OnDestroy()
    {
        _instance = null;
    }

    // Use this for initialization
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _currentClipNum = 2;

    }


    public void Play(string clipName = null)
    {
        AudioClip clip = clips.GetObject<AudioClip>(clipName);
        if (_audioSource.clip != clip)
            _audioSource.clip = clip;
        SetVolume();

        _audioSource.Play();
    }

    void PlayRandom()
    {

        // Int Range excludes its upper bound, so only indices 0 to Length-3 are chosen here and
        // the last two clips never are. Example with 6 clips: it picks 0 to 3, and a repeat of 3
        // steps to 4, which wraps to 0.
        int randomClipNum = Random.Range(0, clips.objects.Length - 2);
        if (randomClipNum == _currentClipNum) { //If the exact same track as last one don't repeat it
            randomClipNum ++;
            if (randomClipNum >= clips.objects.Length - 2)
                randomClipNum = 0;

        }
        _currentClipNum = randomClipNum; //Update that track was played

        AudioClip clip = (AudioClip)clips.objects[randomClipNum];
        if (_audioSource.clip != clip)
            _audioSource.clip = clip;
        SetVolume();

        _audioSource.Play();
    }


    // Update is called once per frame
    void Update()
    {
        // This also fires after Stop or Pause, since both leave isPlaying false.
        if (!_audioSource.isPlaying) {
            if (Example.gameStatus == 0) {
                Play("TitleTrack");
            } else {
                PlayRandom();
            }
        }
    }

    public void Stop()
    {
        _audioSource.Stop();
    }

    public void Pause()
    {
        _audioSource.Pause();
    }

    public void Resume()
    {
        SetVolume();
        _audioSource.Play();
    }

    public void SetVolume()
    {
        _audioSource.volume = _volumeScale * Example.comp.musicVolume;
    }
}
