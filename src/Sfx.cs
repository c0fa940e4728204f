/*
 * Singleton sound-effect player: Play fires a named clip as a one-shot at the saved SFX volume
 * times _volumeScale, while PlaySFXasTune loads the clip into the AudioSource itself, so that Stop
 * can end it.
 */
using UnityEngine;

public class Sfx : MonoBehaviour
{
	static Sfx _instance;
	public static Sfx instance
	{
		get { return _instance; }
	}
	
	public ObjectListAsset clips;
	AudioSource _audioSource;	
	float _volumeScale = 1.0f;
	
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}

	// Use this for initialization
	void Start ()
	{
		_audioSource = GetComponent<AudioSource>();
	}

	public void Play(string clipName)
	{
		AudioClip clip = clips.GetObject<AudioClip>(clipName);
		// A null clip plays nothing.
		if(clip != null)
		{
			float volume = _volumeScale * PlayerProgress.GetSFXVolume();
			_audioSource.PlayOneShot(clip, volume);
		} 
	}
	
	public void PlaySFXasTune(string clipName)
	{
		AudioClip clip = clips.GetObject<AudioClip>(clipName);
		if(clip != null)
		{
			_audioSource.volume = PlayerProgress.GetSFXVolume();
			_audioSource.clip = clip;
			_audioSource.Play();
		} 
	}


	public void Stop()
	{
		_audioSource.Stop();
	}
}
