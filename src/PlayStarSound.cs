/*
 * Plays the star pick-up clip at a random pitch between minMaxPitchRange.x and minMaxPitchRange.y
 * whenever a star-pickup event fires; the event's position is ignored.
 */
using UnityEngine;

public class PlayStarSound : MonoBehaviour 
{
    public AudioClip pickUpStar;

    SoundPlayerSimple soundPlayer;
    public Vector2 minMaxPitchRange = new Vector2(0.8f, 1.2f);

    void OnEnable ()
    {
        EventManager.onPickUpStar += OnPickUpStar;
    }
    void OnDisable ()
    {
        EventManager.onPickUpStar -= OnPickUpStar;
    }
    void Awake ()
    {
        soundPlayer = GetComponent<SoundPlayerSimple> ();
    }
    void OnPickUpStar (Vector3 pos)
    {
        soundPlayer.PlaySoundRandomPitch (pickUpStar, minMaxPitchRange.x, minMaxPitchRange.y);
    }
}
