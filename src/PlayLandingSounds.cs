/*
 * On each onPlayerLanding event, plays a random landing clip through SoundPlayerMultiple with a
 * pitch between minMaxPitchRange.x and y.
 */
using UnityEngine;

public class PlayLandingSounds : MonoBehaviour
{
    public AudioClip[] landings;

    private SoundPlayerMultiple soundPlayer;
    public Vector2 minMaxPitchRange = new Vector2(0.8f, 1.2f);

    private void OnEnable()
    {
        EventManager.onPlayerLanding += OnLand;
    }

    private void OnDisable()
    {
        EventManager.onPlayerLanding -= OnLand;
    }

    private void Awake()
    {
        soundPlayer = GetComponent<SoundPlayerMultiple>();
    }

    private void OnLand()
    {
        // The upper bound is exclusive, so every clip can be chosen and none past the end.
        int index = Random.Range(0, landings.Length);
        soundPlayer.PlaySoundRandomPitch(landings[index], minMaxPitchRange.x, minMaxPitchRange.y);
    }
}
