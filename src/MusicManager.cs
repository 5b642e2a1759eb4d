/*
 * Plays the assigned music clip when EventManager reports a loaded level, then pauses, stops or
 * fades it in response to pause, reload, win and death events and to AdColony ad videos. Handlers
 * are subscribed in OnEnable and removed in OnDisable, which also stops playback. musicOnOff is
 * set true in Awake and only decides whether PlayMusic sets the volume to 1 or 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioSource musicSource;
	public AudioClip music;
	private bool musicOnOff;
	/// <summary>
	/// Remembers whether music was playing when an ad started, so OnAdvertVideoFinished resumes
	/// only music that OnAdvertVideoStarted paused.
	/// </summary>
	bool isPlaying;

    private void Awake()
    {
        musicOnOff = true;
		// Replaces any Inspector-assigned source with the AudioSource on this same object.
		musicSource = GetComponent<AudioSource>();
		SetMusicVolume(musicOnOff);
    }
	void OnEnable ()
	{
        EventManager.onLevelIsLoaded += OnLevelIsLoaded;
		EventManager.onPauseGame += OnPauseGame;
        EventManager.onLevelReload += StopMusicReload;
        EventManager.onPlayerWin += OnWin;
        EventManager.onPlayerDeath += OnDeath;
		AdColony.OnVideoFinished += OnAdvertVideoFinished;
		AdColony.OnVideoStarted += OnAdvertVideoStarted;

	}
	void OnDisable()
	{
        EventManager.onLevelIsLoaded -= OnLevelIsLoaded;
        EventManager.onPauseGame -= OnPauseGame;
        EventManager.onLevelReload -= StopMusicReload; 
        EventManager.onPlayerWin -= OnWin;
        EventManager.onPlayerDeath -= OnDeath;
		AdColony.OnVideoFinished -= OnAdvertVideoFinished;
		AdColony.OnVideoStarted -= OnAdvertVideoStarted;
		musicSource.Stop();
	}
	public void OnPauseGame(bool pause)
	{
		if(pause)
			musicSource.Pause();
		else
			musicSource.Play();
	}

	void StopMusicReload(bool quickReload)
	{
		musicSource.Stop();
	}

	void OnLevelIsLoaded()
	{
		PlayMusic();
	}

	void PlayMusic()
	{
		
		musicSource.clip = music;
		// FadeOutVolume_Coroutine leaves the volume at 0, so the volume is set again before each
		// new play.
		SetMusicVolume(musicOnOff);
		musicSource.Play();
	
	}

	void SetMusicVolume(bool musicOnOff)
	{
		if(musicOnOff)
			musicSource.volume = 1;
		else
			musicSource.volume = 0;
	}

	void StopMusic(int number)
	{
		if(musicOnOff)
			StartCoroutine(FadeVolume_Coroutine(1,1,0));

	}

	IEnumerator FadeVolume_Coroutine(float time, float from, float to)
	{
		float lerpTime = 0;
		// percent is elapsed/time; with time 1 and frames of 0.25 s, the volume goes 0.75, 0.5,
		// 0.25, 0. Mathf.Lerp clamps percent above 1, so the last frame lands exactly on to.
		while(lerpTime < time)
		{
		    lerpTime += Time.deltaTime;
		    float percent = lerpTime/time;
		    musicSource.volume = Mathf.Lerp(from ,to, percent);
		    yield return null;
		}
	}

	IEnumerator FadeOutVolume_Coroutine(float time)
	{
		float lerpTime = 0;
		// The fade starts from the current volume rather than from 1, so a lowered volume doesn't
		// jump up first.
		float from = musicSource.volume;
		float to  = 0;
		while(lerpTime < time)
		{
		    lerpTime += Time.deltaTime;
		    float percent = lerpTime/time;
		    musicSource.volume = Mathf.Lerp(from ,to, percent);
		    yield return null;
		}
		musicSource.Stop();
	}

	void OnAdvertVideoStarted()
	{
		if(musicSource.isPlaying)
		{
			isPlaying = true;
			musicSource.Pause();
		}
	}
	void OnAdvertVideoFinished(bool b)
	{
		if(isPlaying)
			musicSource.UnPause();
		// Cleared in every case, so the next ad starts from a fresh state.
		isPlaying = false;
	}

	void OnWin(OnWin onWin)
	{
		// Invoke calls by method name, so renaming StopMusicOnWin would silently stop the delayed
		// 4.5 second fade.
		Invoke("StopMusicOnWin", 4.5f);
	}

	void StopMusicOnWin()
	{
		StartCoroutine(FadeOutVolume_Coroutine(1));
	}

	void OnDeath(int deathNum)
	{
		// A deathNum of 0 leaves the music playing; any other value fades it out over 1 second and
		// then stops it.
		if(deathNum != 0)
			StartCoroutine(FadeOutVolume_Coroutine(1));
	}
}
