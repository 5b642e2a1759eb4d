/*
 * Trap door hazard that reports death number 12 and takes Position in Awake. Its death action only
 * plays the sound.
 */
using UnityEngine;

public class TrapDoorEnemy : MonoBehaviour, IEnemy {

    public Vector3 Position
    {
        get;
        set;
    }

    public int deathNumber = 12;
    public Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;
    public float spearsEndPos = 3;
    private SoundPlayerSimple soundPlayer;

    void Awake()
    {
        Position = transform.position;
        soundPlayer = GetComponent<SoundPlayerSimple>();
    }

    public void StartDeathAction()
    {
        soundPlayer.PlaySound();
    }

    public int DeathNumber()
    {
        return deathNumber;
    }
}
