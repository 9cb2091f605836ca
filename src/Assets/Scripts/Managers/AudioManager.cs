/*
 * Plays one music AudioSource and one-shot sound effects, with their on/off switches stored in
 * PlayerPrefs under "music" and "fx". Music that was set to loop plays with its own loop flag
 * cleared. PlayMusic instead starts a DelayedCallback coroutine that waits for the clip length
 * plus secondsBetweenLoops and then calls PlayMusic again, so each pass is followed by a gap. The
 * source's original volume and loop flag are kept and restored when another source takes over.
 * Effects played while Time.timeScale is zero get their own child AudioSource, which is tracked in
 * _fxSources and destroyed from Update once it stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioListener))]
public class AudioManager : MonoBehaviour
{
	public AudioSource _musicSource;
	protected Vector3 _musicPosition;
	protected ArrayList _fxSources;

	/// <summary>
	/// Loop flag the current music source had before PlayMusic cleared it. It is restored when
	/// another source replaces this one.
	/// </summary>
	protected bool loopMusic;
	/// <summary>
	/// Unscaled volume of the current music. The source actually plays at this value times
	/// musicVolumeFactor.
	/// </summary>
	protected float currentMusicInitialVolume;
	
	public float secondsBetweenLoops = 20f;

	protected bool _isSoundEnabled = true;
	public bool isSoundEnabled
	{
		get{ 
			return _isSoundEnabled;
		}
		set
		{
			_isSoundEnabled = value;
			PlayerPrefs.SetInt("fx",value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	protected bool _isMusicEnabled = true;
	public bool isMusicEnabled{
		get{ 
			return _isMusicEnabled;
		}
		set
		{
			_isMusicEnabled = value;
			if(_musicSource != null)
			{
				if(value)
				{
					this.PlayMusic(_musicSource,Vector3.zero,_musicSource.volume);
				}
				else
				{
					_musicSource.Pause();
				}
			}
			PlayerPrefs.SetInt("music",value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
	
	public float musicVolumeFactor = 0.05f;
	public float soundVolumeFactor = 1.0f;

	void Start()
	{
		if(_musicSource != null)
		{
			currentMusicInitialVolume = _musicSource.volume;
			loopMusic = _musicSource.loop;
			// Native looping is turned off so DelayedCallback can insert the gap between passes.
			_musicSource.loop = false;
			this.PlayMusic(_musicSource,_musicSource.transform.position,_musicSource.volume);
		}
		// Reading the prefs through the setters also applies them, so a stored 0 pauses the music
		// started just above. The default of 1 turns both on when nothing was saved.
		this.isMusicEnabled = PlayerPrefs.GetInt("music",1) == 1 ? true : false;
		this.isSoundEnabled = PlayerPrefs.GetInt("fx",1) == 1 ? true : false;
		_fxSources = new ArrayList();
	}

	void OnDestroy()
	{
		if(_musicSource != null)
		{
			_musicSource.Stop();
		}
		if (_fxSources != null) {
			for(int i=0;i<_fxSources.Count;i++)
			{
				Destroy(((AudioSource)_fxSources[i]).gameObject);
			}
		}
	}

	public void PlayMusic(AudioSource source,Vector3 position,float volume = 1.0f)
	{
		// The bool cast uses Unity's object check, so a destroyed source also counts as missing.
		if(!(bool)source || !_isMusicEnabled) return;
		// The volume argument is only used when the source changes. For the current source, the
		// remembered initial volume is reused.
		if(_musicSource != source)
		{
			// Stops the timer of the previous source so it cannot replay the new one.
			StopCoroutine("DelayedCallback");
			if(_musicSource != null)
			{
				_musicSource.volume = currentMusicInitialVolume; //return to previous volume setting
				_musicSource.loop = loopMusic;
				_musicSource.Stop();
			}
			_musicSource = source;
			currentMusicInitialVolume = volume;
			loopMusic = _musicSource.loop;
			_musicSource.loop = false;
		}
		// Example: an initial volume of 0.8 with musicVolumeFactor 0.05 plays at 0.04.
		_musicSource.volume = currentMusicInitialVolume * musicVolumeFactor;
		_musicPosition = position;
		if(!_musicSource.isPlaying)
		{
			_musicSource.Play();
		}

		if(loopMusic)
		{
			// Restarting the coroutine keeps only one loop timer running at a time.
			StopCoroutine("DelayedCallback");
			StartCoroutine("DelayedCallback");
		}
	}

	public void StopMusic()
	{
		if(_musicSource != null && _musicSource.isPlaying )
		{
			_musicSource.Stop();
		}
	}

	IEnumerator DelayedCallback()
	{
		if(_musicSource == null || _musicSource.clip == null) yield break;
		// Example: a 90-second clip with secondsBetweenLoops of 20 replays 110 seconds after this
		// starts.
		yield return new WaitForSeconds(secondsBetweenLoops + _musicSource.clip.length);
		this.PlayMusic(_musicSource,_musicPosition,_musicSource.volume);
	}

	public void PlayFXAtPoint(AudioClip clip,Vector3 position,float volume = 1.0f)
	{
		if(!(bool)clip || !isSoundEnabled) return;
		// While paused, a child source is created and kept in _fxSources so RemoveFinishedSounds
		// can destroy it after it stops. Otherwise Unity's one-shot helper is used.
		if (Time.timeScale == 0.0f) 
		{
			GameObject go = new GameObject("FXAudioSource");
			go.transform.parent = transform;
			AudioSource source = go.AddComponent<AudioSource>();
			_fxSources.Add(source);
			source.clip = clip;
			source.transform.position = position;
			source.volume = volume;
			source.Play();
		} 
		else
		{
			AudioSource.PlayClipAtPoint (clip, position, volume);
		}
	}

	public void TogglePlayAudioSource(AudioSource audioSource)
	{
		// This is gated by the sound-effects switch, not the music switch.
		if(!(bool)audioSource || !isSoundEnabled) return;
		if(audioSource.isPlaying)
		{
			audioSource.Stop();
		}
		else
		{
			audioSource.Play();
		}
	}

	public void RemoveFinishedSounds()
	{
		// Stopped sources are collected first and removed afterwards, so _fxSources is not changed
		// while it is being scanned.
		ArrayList collected = new ArrayList();
		if (_fxSources != null) {
			for(int i=0;i<_fxSources.Count;i++)
			{
				if(!((AudioSource)_fxSources[i]).isPlaying)
				{
					collected.Add(_fxSources[i]);
				}
			}
		}
		for(int i=0;i<collected.Count;i++)
		{
			_fxSources.Remove(collected[i]);
			Destroy(((AudioSource)collected[i]).gameObject);
		}
		collected = null;
	}

	void Update()
	{
		RemoveFinishedSounds();
	}
}
