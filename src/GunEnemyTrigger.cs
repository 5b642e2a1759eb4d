/*
 * On StartDeathAction, plays a sound and enables the death collider. It then starts one endless
 * coroutine per gun that turns that gun toward the player each frame. Position is never assigned,
 * so it stays Vector3.zero.
 */
using UnityEngine;
using System.Collections;

public class GunEnemyTrigger : MonoBehaviour, IEnemy {

    public Collider2D deathCollider;
    public Transform leftGun;
    public Transform righttGun;
    private SoundPlayerSimple soundPlayer;
    private float gunsSpeed = 10f;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        deathCollider.enabled = false;
        soundPlayer = GetComponent<SoundPlayerSimple>();
    }

    public void StartDeathAction()
    {
        soundPlayer.PlaySound();
        deathCollider.enabled = true;
        StartCoroutine(FollowPlayer_Coroutine(leftGun));
        StartCoroutine(FollowPlayer_Coroutine(righttGun));
    }

    public int DeathNumber()
    {
        return 0;
    }

    IEnumerator FollowPlayer_Coroutine(Transform gun)
    {
        while (true)
        {
            FollowPlayer(gun);
            yield return null;
        }
    }

    void FollowPlayer(Transform gun)
    {
        Vector3 pos = PlayerInfo.position - gun.position;
        // The forward axis of this rotation points from the player toward the gun.
        Quaternion rot = Quaternion.LookRotation(-pos);
        Quaternion startRot = gun.localRotation;
        // With a Slerp factor of 10·deltaTime, each frame closes about a sixth of the remaining
        // angle at 60 fps. The turn therefore slows as the gun nears its target.
        gun.localRotation = Quaternion.Slerp(startRot, rot, gunsSpeed * Time.deltaTime);
    }
}
