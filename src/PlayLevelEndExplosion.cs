/*
 * Plays the SoundPlayerSimple's sound each time onPlayerIsTeleported fires.
 */
using UnityEngine;

public class PlayLevelEndExplosion : MonoBehaviour
{
    private SoundPlayerSimple soundPlayer;

    private void OnEnable()
    {
        EventManager.onPlayerIsTeleported += Play;
    }

    private void OnDisable()
    {
        EventManager.onPlayerIsTeleported -= Play;
    }

    private void Awake()
    {
        soundPlayer = GetComponent<SoundPlayerSimple>();
    }

    private void Play()
    {
        soundPlayer.PlaySound();
    }
}
