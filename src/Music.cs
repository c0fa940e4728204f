/*
 * Plays background music through the object's AudioSource, as one instance reachable through a
 * static property. While the component is enabled, Update restarts the first listed clip whenever
 * playback stops; Stop and Pause disable it.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public static Music instance { get { return _instance; } }
    private static Music _instance;
    public ObjectListAsset clips;

    AudioSource _audioSource;

    static int _currentClipNum;

    float _volumeScale = 1;

    void Awake()
    {
        // A newer instance replaces any earlier one, and OnDestroy clears it.
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
		_currentClipNum = 0;
    }

    public void Play(string clipName = null)
    {
        var clip = clips.GetObject<AudioClip>(clipName);

		var cs = _audioSource.clip;
		if (cs != clip)
			_audioSource.clip = clip;


        SetVolume();

        // Re-enables Update so looping resumes after Stop or Pause.
        enabled = true;
        _audioSource.Play();
    }

	private void PlayRandom()
	{
		var clip = (AudioClip)(object)clips.objects[0];

		var cs = _audioSource.clip;
		if (cs != clip)
			_audioSource.clip = clip;

		SetVolume();

		_audioSource.Play();
	}

    void Update()
    {
		// Restarts the first clip whenever playback ends, so music loops; after a Stop or Pause
		// this is disabled until Play or Resume.
		if (_audioSource.isPlaying == false)
		{
			PlayRandom();
		}
    }

    public void Stop()
    {
        _audioSource.Stop();
        enabled = false;
    }

    public void Pause()
    {
        _audioSource.Pause();
        enabled = false;
    }

    public void Resume()
    {
        SetVolume();
        enabled = true;
        _audioSource.Play();
    }

    public void SetVolume()
    {
        // Volume is the local scale (1) times the player's stored music volume.
        _audioSource.volume = _volumeScale * PlayerProgress.GetMusicVolume();
    }

}
