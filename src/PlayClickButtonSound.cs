/*
 * Plays a menu click from allclips through SoundPlayerMultiple each time EventManager raises
 * onPlayMenuSound, choosing the clip by the number passed.
 */
using UnityEngine;

public class PlayClickButtonSound : MonoBehaviour
{
    public AudioClip[] allclips;

    private SoundPlayerMultiple soundPlayer;

    private void OnEnable()
    {
        // The player is fetched before subscribing, so Click always finds it.
        soundPlayer = GetComponent<SoundPlayerMultiple>();
        EventManager.onPlayMenuSound += Click;
    }

    private void OnDisable()
    {
        EventManager.onPlayMenuSound -= Click;
    }

    private void Awake()
    {
    }

    private void Click(int soundNum)
    {
        // Any number not below allclips.Length falls back to clip 0.
        if (soundNum < allclips.Length)
        {
            soundPlayer.PlaySound(allclips[soundNum]);
        }
        else
        {
            soundPlayer.PlaySound(allclips[0]);
        }
    }
}
