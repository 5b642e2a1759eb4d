/*
 * Death handler that reports death number 6 and plays a sound. In Awake it takes Position from its
 * parent, so it needs a parent.
 */
using UnityEngine;

public class HammerEnamyDeath : MonoBehaviour, IEnemy {

    public Vector3 Position
    {
        get;
        set;
    }

    private SoundPlayerSimple soundPlayer;

    public void StartDeathAction()
    {
        soundPlayer.PlaySound();
    }

    public int DeathNumber()
    {
        return 6;
    }

    void Awake()
    {
        Position = transform.parent.position;
        soundPlayer = GetComponent<SoundPlayerSimple>();
    }
}
