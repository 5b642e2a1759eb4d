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

    IEnumerator FollowPlayer_Coroutine(Transform transform)
    {
        while (true)
        {
            FollowPlayer(transform);
            yield return null;
        }
    }

    void FollowPlayer(Transform transform)
    {
        Vector3 pos = PlayerInfo.position - transform.position;
        Quaternion rot = Quaternion.LookRotation(-pos);
        Quaternion startRot = transform.localRotation;
        transform.localRotation = Quaternion.Slerp(startRot, rot, gunsSpeed * Time.deltaTime);
    }
}
