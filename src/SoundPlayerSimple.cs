using UnityEngine;

/// <summary>
/// Plays sounds through a single audiosource component
/// </summary>
public class SoundPlayerSimple : MonoBehaviour
{
    AudioSource source;
    void OnEnable ()
    {
        EventManager.onPauseGame += OnPause;
        AdColony.OnVideoFinished += OnVideoAdvert;
    }
    void OnDisable ()
    {
        EventManager.onPauseGame -= OnPause;
        AdColony.OnVideoFinished -= OnVideoAdvert;
    }
    void Awake ()
    {
        source = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Plays sound form audiosource component
    /// </summary>
    public void PlaySound()
    {
        source.loop = false;
        source.Play();
    }
    /// <summary>
    /// Plays sound from specified audioclip
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        source.clip = clip;
        source.loop = false;
        source.Play();
    }
    
    /// <summary>
    /// Plays sound from audiosource with random pitch in specified range
    /// </summary>
    /// <param name="lowPitchRange">down pitch range</param>
    /// <param name="highPitchRange">up pitch range</param>
    public void PlaySoundRandomPitch (float lowPitchRange, float highPitchRange)
    {
        source.pitch = Random.Range(lowPitchRange, highPitchRange);
        PlaySound ();
    }
    /// <summary>
    /// Plays sound from specified audioclip with random pitch in specified range
    /// </summary>
    public void PlaySoundRandomPitch(AudioClip clip, float lowPitchRange, float highPitchRange)
    {
        source.pitch = Random.Range(lowPitchRange, highPitchRange);
        PlaySound (clip);
    }

    public void PlaySoundLooped (AudioClip clip)
    {
        source.clip = clip;
        source.loop = true;
        source.Play();
    }
    public void PlaySoundLooped ()
    {
        source.loop = true;
        source.Play();
    }
    public void StopSound()
    {
        if(source.isPlaying)
        {
            source.Stop();
        }
    }
    /// <summary>
    /// Pause sound
    /// </summary>
    public void Pause ()
    {
        if (source.isPlaying)
        {
            source.Pause();
        }
    }
    /// <summary>
    /// Unpause Sound
    /// </summary>
    public void UnPause ()
    {
        if (!source.isPlaying)
        {
            source.UnPause();
        }
    }
    void OnPause(bool pause)
    {
        if(pause)
        {
            Pause();
        }
        else
        {
            UnPause();
        }
    }
    void OnVideoAdvert(bool b)
    {
        Pause();
    }
}
