/*
 * Plays one-shot or looped clips over every AudioSource on this object, rotating through them so
 * that successive sounds can overlap. A queue hands out the least recently used source and stops
 * it first if it is still playing. An array of the same sources serves pause and resume. All
 * sources stop on level reload and on disable, pause or resume on game pause, and pause when an
 * AdColony video finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundPlayerMultiple : MonoBehaviour {

    /// <summary>
    /// Holds the same sources as the queue, used where order does not matter.
    /// </summary>
    AudioSource[] audioSourcesArray;
    Queue<AudioSource> audioSources;
    
    int orderNumber;

    void OnEnable ()
    {
        EventManager.onPauseGame += OnPause;
        EventManager.onLevelReload += StopAll;
        AdColony.OnVideoFinished += OnVideoAdvert;
    }
    void OnDisable ()
    {
        // StopAll runs before the handlers are removed; its bool argument is ignored.
        StopAll(true);
        EventManager.onPauseGame -= OnPause;
        EventManager.onLevelReload -= StopAll;
        AdColony.OnVideoFinished -= OnVideoAdvert;
    }
	void Awake () 
    {
        audioSourcesArray = GetComponents<AudioSource>();
        audioSources = new Queue<AudioSource>(GetComponents<AudioSource>());
    }
    /// <summary>
    /// Round robin: takes the front source, stops it, clears looping and puts it back at the end
    /// before returning it. With three sources, the fourth call reuses the first source and cuts
    /// off its sound. Needs at least one AudioSource, or Dequeue throws.
    /// </summary>
    AudioSource GetAudioSource ()
    {
        AudioSource audioSource = audioSources.Dequeue();
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.loop = false;
        audioSources.Enqueue(audioSource);
        return audioSource;
    }
    /// <summary>
    /// Resets pitch to 1 but leaves volume as an earlier volume overload set it on this source.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        AudioSource audioSource = GetAudioSource();
        audioSource.pitch = 1f;
        audioSource.clip = clip;
        audioSource.Play();
    }
    public void PlaySound(AudioClip clip, float volume)
    {
        AudioSource audioSource = GetAudioSource();
        audioSource.clip = clip;
        audioSource.pitch = 1f;
        audioSource.volume = volume;
        audioSource.Play();
    }
    public void PlaySoundRandomPitch(AudioClip clip, float lowPitchRange, float highPitchRange)
    {
        float value = Random.Range(lowPitchRange, highPitchRange);
        AudioSource audioSource = GetAudioSource();
        audioSource.pitch = value;
        audioSource.clip = clip;
        audioSource.Play();
    }
    public void PlaySoundRandomPitch(AudioClip clip, float lowPitchRange, float highPitchRange, float volume)
    {
        float value = Random.Range(lowPitchRange, highPitchRange);
        AudioSource audioSource = GetAudioSource();
        audioSource.volume = volume;
        audioSource.pitch = value;
        audioSource.clip = clip;
        audioSource.Play();
    }
    /// <summary>
    /// Pitch and volume stay as earlier plays left them on this source; the loop flag is cleared
    /// the next time GetAudioSource hands this source out.
    /// </summary>
    public void PlaySoundLooped(AudioClip clip)
    {
        AudioSource audioSource = GetAudioSource();
        audioSource.loop = true;
        audioSource.clip = clip;
        audioSource.Play();
    }
    void StopAll(bool b)
    {
        // Enumerating the queue does not reorder it, so the round-robin position is kept.
        foreach (AudioSource item in audioSources)
        {
            item.Stop();
        }
    }
    public void PauseAll ()
    {
        for (int i = 0; i < audioSourcesArray.Length; i++)
        {
            if (audioSourcesArray[i].isPlaying)
            {
                audioSourcesArray[i].Pause();
            }
        }
    }
    public void UnPauseAll ()
    {
        for (int i = 0; i < audioSourcesArray.Length; i++)
        {
            if (!audioSourcesArray[i].isPlaying)
            {
                audioSourcesArray[i].UnPause();
            }
        }
    }
    void OnPause(bool pause)
    {
        if(pause)
        {
            PauseAll();
        }
        else
        {
            UnPauseAll();
        }
    }
    /// <summary>
    /// Pauses without resuming; sources resume only on a later unpause event.
    /// </summary>
    void OnVideoAdvert(bool b)
    {
        PauseAll();
    }
}
