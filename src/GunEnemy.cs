/*
 * Plays a recoil volley in which the two guns fire in turns `count` times. Each shot snaps a gun
 * back by gunBackMove on local Z and raises the static onShot event with 1 for the left gun or 2
 * for the right. The gun then eases back to 0 over shotTime. With count 5, there are 10 onShot
 * events.
 */
using UnityEngine;
using System.Collections;

public class GunEnemy : MonoBehaviour, IEnemy {

    public int deathNumber = 13;
    public Tweener.EaseType ease;
    public Transform leftGun;
    public Transform righttGun;
    public float shotTime = 0.08f;
    public float gunBackMove = 1f;
    public int count = 5;
    public static event System.Action<int> onShot;

    public Vector3 Position
    {
        get;
        set;
    }

    void Awake()
    {
        Position = transform.position;
    }

    public void StartDeathAction()
    {
        StartCoroutine(ShootCoroutine(leftGun, righttGun));
    }

    public int DeathNumber()
    {
        return deathNumber;
    }

    IEnumerator ShootCoroutine(Transform gunLeft, Transform gunRight)
    {
        float lerpTime = 0;
        // One shared lerpTime serves both guns; it must be reset to 0 after each recoil, or the
        // next while loop would be skipped.
        for (int i = 0; i < count; i++)
        {
            gunLeft.SetLocalPositionZ(gunBackMove);
            if (onShot != null)
                onShot(1);
            yield return null;
            // The loop ends only once the ref call raises lerpTime to shotTime.
            while (lerpTime < shotTime)
            {
                gunLeft.LerpLocalPositionZ(ref lerpTime, shotTime, gunBackMove, 0, ease);
                yield return null;
            }
            lerpTime = 0;
            gunRight.SetLocalPositionZ(gunBackMove);
            if (onShot != null)
                onShot(2);
            yield return null;
            while (lerpTime < shotTime)
            {
                gunRight.LerpLocalPositionZ(ref lerpTime, shotTime, gunBackMove, 0, ease);
                yield return null;
            }
            lerpTime = 0;
            yield return null;
        }
    }
}
