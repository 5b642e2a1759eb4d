/*
 * Plays one kind of player death. Awake reads the number from the prefab's DeathNumber,
 * instantiates the prefab and gathers every IDeath in the copy. When onPlayerDeath reports that
 * number, it requests a camera shake, a player stop and a delayed reload, then sets a flag. On the
 * next LateUpdate every IDeath starts its animation once. The copy is destroyed with this object.
 */
using UnityEngine;

public class PlayDeathAnimation : MonoBehaviour
{
    [Header("Desired Death")]
    public GameObject deathObject;
    private int deathNumber;
    private bool readyToPlayAnim;
    private IDeath[] deathInterface;

    [Header("Camera Shake")]
    [Range(0f, 3f)]
    public float amount;
    [Range(0f, 3f)]
    public float time;

    [Header("Reloat Time")]
    [Range(0f, 3f)]
    public float timeToRealod = 1;

    [Header("Stop player move")]
    [Range(0f, 3f)]
    public float stopMoveTime;
    public Tweener.EaseType ease;

    private void OnEnable()
    {
        EventManager.onPlayerDeath += OnDeath;
    }

    private void OnDisable()
    {
        EventManager.onPlayerDeath -= OnDeath;
    }

    private void Awake()
    {
        // The number is read from the prefab before deathObject is replaced by its instance.
        deathNumber = deathObject.GetComponent<DeathNumber>().deathNumber;
        deathObject = Instantiate(deathObject);
        deathInterface = deathObject.GetComponentsInChildren<IDeath>();
    }

    private void OnDeath(int number)
    {
        if (deathNumber == number)
        {
            // Start is deferred to LateUpdate; repeated matching events before then still start
            // the animations only once.
            readyToPlayAnim = true;
            EventManager.OnCameraShake(amount, time);
            EventManager.OnPlayerStopMove(stopMoveTime, ease);
            EventManager.OnReloadAfterSec(timeToRealod);
        }
    }

    private void LateUpdate()
    {
        if (readyToPlayAnim)
        {
            for (int i = 0; i < deathInterface.Length; i++)
            {
                deathInterface[i].PlayAnimation();
            }

            readyToPlayAnim = false;
        }
    }

    private void OnDestroy()
    {
        // deathObject now refers to the instance, so only the copy is destroyed.
        Destroy(deathObject);
    }
}
