/*
 * Plays gameplay sound effects from EventManager events using a pool of four AudioSources. Each
 * clip goes to the first idle source, and if all four are busy the clip is dropped. While an
 * AdColony video plays, the sources that were playing are paused. Only those sources are resumed
 * afterwards. A level reload stops every source.
 */
using UnityEngine;
using System.Collections;

public class SoundsManager : MonoBehaviour
{
	public AudioSource audioSource1;			//Drag a reference to the audio source which will play the sounds.	
	public AudioSource audioSource2;			//Drag a reference to the audio source which will play the sounds.
	public AudioSource audioSource3;			//Drag a reference to the audio source which will play the sounds.
	public AudioSource audioSource4;			//Drag a reference to the audio source which will play the sounds.
	public float lowPitchRange = .95f;			//The lowest a sound effect will be randomly pitched.
	public float highPitchRange = 1.05f;		//The highest a sound effect will be randomly pitched.
	public AudioClip starSound;
	public AudioClip deathSound1;				
	public AudioClip deathSound2;	
	public AudioClip winSound;						
	public AudioClip jumpSound;
	public AudioClip landingSound;
	/// <summary>
	/// This flag is set to true in Awake, so SetVolume starts every source at full volume.
	/// </summary>
	bool audioOnOff;
	AudioSource[] audioSources;
	/// <summary>
	/// Runs parallel to audioSources and records which sources were playing when an advert started.
	/// </summary>
	bool[] audioIsPlaying;


	void OnEnable()
	{
		EventManager.onPlayerDeath += PlayerDeath;
		EventManager.onPlayerJump += PlayerJump;
		EventManager.onPickUpStar += StarPickUp;
		EventManager.onPlayerLanding += PlayerLanding;
		EventManager.onLevelReload += StopSounds;
		AdColony.OnVideoFinished += OnAdvertVideoFinished;
		AdColony.OnVideoStarted  += OnAdvertVideoStarted;
	}
	

	void OnDisable()
	{
		EventManager.onPlayerDeath -= PlayerDeath;
		EventManager.onPlayerJump -= PlayerJump;
		EventManager.onPickUpStar -= StarPickUp;
		EventManager.onPlayerLanding -= PlayerLanding;
		EventManager.onLevelReload -= StopSounds;
		AdColony.OnVideoFinished -= OnAdvertVideoFinished;
		AdColony.OnVideoStarted  -= OnAdvertVideoStarted;
	}


    void Awake()
    {
		audioOnOff = true;
		// All four source fields must be assigned, because every loop below touches each slot.
		audioSources = new AudioSource[4];
		audioSources[0] = audioSource1;
		audioSources[1] = audioSource2;
		audioSources[2] = audioSource3;
		audioSources[3] = audioSource4;
		audioIsPlaying = new bool[audioSources.Length];
		SetVolume(audioOnOff);
    }


	void StarPickUp(Vector3 pos)
	{
		PlayRandomPitch(starSound);
	}


	void PlayerLanding()
	{
		PlayRandomPitch(landingSound);
	}


	void PlayerJump(bool repeated)
	{
		PlayRandomPitch(jumpSound);
	}


	/// <summary>
	/// Two clips always play. Any number other than 0 tries two more, so a death can need all four
	/// sources.
	/// </summary>
	void PlayerDeath(int number)
	{
		PlayRandomPitch(deathSound1);
		PlayRandomPitch(deathSound2);


		switch (number)
		{
			case 0:
				break;
			case 1:
				PlayRandomPitch(deathSound1);
				PlayRandomPitch(deathSound2);
				break;				
				
			default:
				PlayRandomPitch(deathSound1);
				PlayRandomPitch(deathSound2);
				break;				
		}
	}


	/// <summary>
	/// Unlike PlayRandomPitch, this keeps whatever pitch the chosen source last had.
	/// </summary>
	void PlaySingle(AudioClip clip)
	{
		for (int i = 0; i < audioSources.Length; i++)
		{
			if (!audioSources[i].isPlaying)
			{
				audioSources[i].clip = clip;
				audioSources[i].Play ();
				return;
			}
		}
	}
	

	void PlayRandomPitch(AudioClip clip)
	{
		// One pitch is drawn per call, between 0.95 and 1.05 with the defaults.
		float randomPitch = Random.Range (lowPitchRange, highPitchRange);

		for (int i = 0; i < audioSources.Length; i++)
		{
			if (!audioSources[i].isPlaying)
			{
				audioSources[i].pitch = randomPitch;
				audioSources[i].clip = clip;
				audioSources[i].Play();
				return;
			}			
		}
	}


	void SetVolume(bool audioOnOff)
	{
		if (audioOnOff)
		{
			foreach (AudioSource source in audioSources)
				source.volume = 1.0f;
		}

		else 
		{
			foreach (AudioSource source in audioSources)
				source.volume = 0.0f;
		}
	}


	IEnumerator PlayWinSound_Coroutine(float time)
	{
		yield return new WaitForSeconds(time);
		PlayRandomPitch(winSound);
	}


	void StopSounds(bool quickReload)
	{
		foreach (AudioSource source in audioSources)
			source.Stop();
	}


	/// <summary>
	/// Storing a flag per source means the finish handler resumes only sources that were actually
	/// paused here.
	/// </summary>
	void OnAdvertVideoStarted()
	{
		for (int i = 0; i < audioSources.Length; i++)
		{
			if (audioSources[i].isPlaying)
			{
				audioSources[i].Pause();
				audioIsPlaying[i] = true;
			}

			else
				audioIsPlaying[i] = false;
		}
	}


	/// <summary>
	/// The bool argument is ignored. If no start event came first, every flag is false and nothing
	/// resumes.
	/// </summary>
	void OnAdvertVideoFinished(bool b)
	{
		for (int i = 0; i < audioSources.Length; i++)
		{
			if (audioIsPlaying[i])
			{
				audioSources[i].UnPause();
			}
		}
	}
}
