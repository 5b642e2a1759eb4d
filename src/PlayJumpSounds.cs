/*
 * On each onPlayerJump event, picks a random jump clip and plays it through SoundPlayerMultiple
 * with a pitch between minMaxPitchRange.x and y. Jumps flagged as repeated play nothing.
 */
using UnityEngine;

public class PlayJumpSounds : MonoBehaviour
{
    public AudioClip[] jumps;

    private SoundPlayerMultiple soundPlayer;
    public Vector2 minMaxPitchRange = new Vector2(0.8f, 1.2f);

    private void OnEnable()
    {
        EventManager.onPlayerJump += OnJump;
    }

    private void OnDisable()
    {
        EventManager.onPlayerJump -= OnJump;
    }

    private void Awake()
    {
        soundPlayer = GetComponent<SoundPlayerMultiple>();
    }

    private void OnJump(bool repeated)
    {
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to jumps.Length
        // - 1.
        int index = Random.Range(0, jumps.Length);
        if (!repeated)
        {
            soundPlayer.PlaySoundRandomPitch(jumps[index], minMaxPitchRange.x, minMaxPitchRange.y);
        }
    }
}
