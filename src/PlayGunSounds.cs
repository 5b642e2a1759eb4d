/*
 * Plays audioClip01 through this object's SoundPlayerSimple each time GunEnemy.onShot fires; the
 * shot number is ignored.
 */
using UnityEngine;

public class PlayGunSounds : MonoBehaviour
{
    public AudioClip audioClip01;

    private SoundPlayerSimple soundPlayer;

    private void OnEnable()
    {
        GunEnemy.onShot += OnShot;
    }

    private void OnDisable()
    {
        GunEnemy.onShot -= OnShot;
    }

    private void Start()
    {
        soundPlayer = GetComponent<SoundPlayerSimple>();
    }

    private void OnShot(int number)
    {
        soundPlayer.PlaySound(audioClip01);
    }
}
