/*
 * On onPlayerWin, waits delay seconds, starts a looped sound, then ramps this object's AudioSource
 * pitch from 1 to pitchMaxVaule and volume from 0 to 1 over chargerTime. onPlayerIsTeleported
 * stops the sound.
 */
using UnityEngine;
using System.Collections;

public class PlayLevelEndCharger : MonoBehaviour
{
    public float chargerTime;
    public float pitchMaxVaule;
    private SoundPlayerSimple soundPlayer;
    private AudioSource source;
    public float delay = 1f;

    private void OnEnable()
    {
        EventManager.onPlayerWin += Play;
        EventManager.onPlayerIsTeleported += Stop;
    }
    private void OnDisable()
    {
        EventManager.onPlayerWin -= Play;
        EventManager.onPlayerIsTeleported -= Stop;
    }

    private void Awake()
    {
        soundPlayer = GetComponent<SoundPlayerSimple>();
        source = GetComponent<AudioSource>();
    }

    private void Play(OnWin onWin)
    {
        // Invoke finds the method by its name string, so StartMyCoroutine must keep that name.
        Invoke("StartMyCoroutine", delay);
    }

    private IEnumerator Play_Coroutine()
    {
        soundPlayer.PlaySoundLooped();

        float lerpTime = 0;
        while (lerpTime < chargerTime)
        {
            lerpTime += Time.deltaTime;
            // Example: chargerTime 2 gives 0.5 after one second, so volume is 0.5 and pitch is
            // halfway to pitchMaxVaule. A chargerTime of 0 skips the ramp entirely.
            float percentage = lerpTime / chargerTime;
            source.pitch = Mathf.Lerp(1, pitchMaxVaule, percentage);
            source.volume = Mathf.Lerp(0, 1, percentage);

            yield return null;
        }
    }

    private void Stop()
    {
        soundPlayer.StopSound();
    }

    private void StartMyCoroutine()
    {
        StartCoroutine(Play_Coroutine());
    }
}
