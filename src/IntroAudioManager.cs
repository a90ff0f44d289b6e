/*
 * Plays the intro music once, unless the saved MuteMusic preference is nonzero, and fades it out
 * when the first level starts loading. The AudioSource is added at runtime in Awake, and playback
 * starts on the first Update.
 */
using UnityEngine;
using System.Collections;

public class IntroAudioManager : MonoBehaviour
{

    public AudioClip _introClip;
    AudioSource _source;

    bool _isPlaying, _enableMusic;

    float _volume = 0.4f;

    void Awake()
    {
        int _muteMusic = PlayerPrefs.GetInt("MuteMusic", 0);
        _enableMusic = _muteMusic == 0? true : false;

        _source = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        _source.clip = _introClip;
        _source.volume = _volume;
    }

    void OnEnable()
    {
        IntroManager.OnLoadFirstLevel += LoadFirstLevel;
    }

    void OnDisable()
    {
        IntroManager.OnLoadFirstLevel -= LoadFirstLevel;
    }

    void Update()
    {
        if (!_isPlaying && _enableMusic)
        {
            _isPlaying = true;
            _source.Play();
        }
    }

    void LoadFirstLevel()
    {
        if (_enableMusic)
            StartCoroutine("FadeOutMuisc");
    }

    IEnumerator FadeOutMuisc()
    {
        // Volume drops by one unit per second of frame time, so from 0.4 it reaches zero in about
        // 0.4 seconds.
        float _t = _volume;

        while (_t > 0)
        {
            _t -= Time.deltaTime;

            _source.volume = _t;
            yield return null;
        }
    }
}
