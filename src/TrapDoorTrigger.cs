/*
 * Swings a door open when the player comes near. In Awake it registers with the tagged
 * VisibleObjectsManager. Each ObjectIsVisible call is one step of the swing.
 */
using UnityEngine;

public class TrapDoorTrigger : MonoBehaviour, IVisualizable {

    public Transform door;
    public Tweener.EaseType ease = Tweener.EaseType.EaseOutBounce;
    private float time = 0.5f;
    private Quaternion endRotation = Quaternion.Euler(0, 0, 90);
    private Quaternion startRotation;
    private SoundPlayerSimple soundPlayer;
    private float lerpTime;
    private bool playSound;

    public Vector2 TransformPosition
    {
        get
        {
            return transform.position;
        }
    }

    void Awake()
    {
        soundPlayer = GetComponent<SoundPlayerSimple>();
        AddToTheVisibleList();
        // The start angle comes from this trigger's own rotation, not from the door's.
        startRotation = transform.rotation;
    }

    public void ObjectIsVisible()
    {
        // Does nothing until the player's x + 1.75 reaches the door's x; for example, with the
        // door at x 10, the swing starts when the player is at 8.25.
        if (PlayerInfo.position.x +1.75f < transform.position.x)
        {
            return;
        }
        // The flag makes the sound play once, on the first call past the threshold.
        if (!playSound)
        {
            playSound = true;
            soundPlayer.PlaySound();
        }
        if (lerpTime < time)
        {
            // The swing advances by Time.deltaTime per call, so it takes 0.5 s only if it is
            // called every frame.
            lerpTime += Time.deltaTime;
            float percentage = (lerpTime / time);
            percentage = Tweener.Interpolation(percentage, ease);
            // LerpUnclamped lets a bouncing ease overshoot 90°. Once time is up, the else branch
            // pins the door to exactly 90°.
            door.rotation = Quaternion.LerpUnclamped(startRotation, endRotation, percentage);
        }
        else
        {
            door.rotation = endRotation;
        }
    }

    public void ObjectIsInvisilbe()
    {

    }

    public void AddToTheVisibleList()
    {
        GameObject visibleManager = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager visible = visibleManager.GetComponent<VisibleObjectsManager>();
        visible.Add(this);
    }

}
