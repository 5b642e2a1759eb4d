/*
 * Drives the player's procedural body animation from one endless coroutine that switches on a
 * private state set by EventManager callbacks. In Running it loops a vertical squash, a
 * forward-back sway, opposite-phase leg swings and a tail wag; each has its own timer that counts
 * up through two halves and then wraps to zero, and a landing also replays an elastic stretch on a
 * separate transform. Jump, and idle while on a vehicle, both start from a pose captured at the
 * event and ease each part back to rest using the same timers. The event handlers reset those
 * timers so each phase starts from zero. A win event stops the loop and hands over to a
 * settle-then-spin sequence.
 */
using System.Collections;
using UnityEngine;

public class PlayerAnim : MonoBehaviour
{
    /// <summary>
    /// Transform whose Y scale is stretched from FallingScaleSize back to 1 after a landing,
    /// separate from this object's own squash.
    /// </summary>
    public Transform fallingTrasform;

    /// <summary>
    /// Seconds for each half of the running squash; a full squash-and-back cycle takes twice this,
    /// 0.8 s at the default.
    /// </summary>
    public float animSpeedScale = 0.4f;
    /// <summary>
    /// Seconds for each half of the sway; the default 0.8 gives a 1.6 s cycle.
    /// </summary>
    public float animSpeedRotate = 0.8f;

    /// <summary>
    /// Y scale reached at the bottom of the squash; the loop lerps from the first-frame scale down
    /// to here and back.
    /// </summary>
    public float scaleSize = 0.8f;
    /// <summary>
    /// Half-amplitude in degrees of the X-axis sway, applied as plus and minus this value.
    /// </summary>
    public float rotationSize = 0.3f;

    /// <summary>
    /// Seconds and starting Y scale for the elastic recovery of fallingTrasform.
    /// </summary>
    public float fallingScaleDurration = 1.0f;
    public float FallingScaleSize = 0.3f;

    /// <summary>
    /// Easing curve for the 0.3 s settle at the start of the win sequence.
    /// </summary>
    public Tweener.EaseType easeRotate;


    /// <summary>
    /// Half-cycle seconds and plus-or-minus Z degrees of the leg swing; the ease back to rest after
    /// a jump takes twice the half-cycle.
    /// </summary>
    public float animLegsRotationSpeed = 0.5f;
    public float legsRotationSize = 0.8f;
    [Header("Legs Animations")]
    public Transform frontLegRight;
    public Transform backLegRight;
    public Transform backLegLeft;

    /// <summary>
    /// Half-cycle seconds and plus-or-minus X degrees of the tail wag.
    /// </summary>
    public float animTailRotationSpeed = 0.5f;
    public float tailRotationSize = 2.0f;
    [Header("Tail Animation")]
    public Transform tailTransform;

    /// <summary>
    /// Found on a parent in Start; OnLanding reads its input flag to decide whether to resume
    /// running.
    /// </summary>
    InputManager inputManager;
    bool playerIsRuning = false;

    /// <summary>
    /// Read each frame by the animation coroutine and written only by the event handlers, so a
    /// state change takes effect on the next frame.
    /// </summary>
    PlayerState playerState;

    /// <summary>
    /// Per-animation elapsed times that drive both the running loops and the ease-to-rest helpers;
    /// ResetLerpTimes zeroes them on each jump, fall, landing and vehicle change.
    /// </summary>
    float lerpTime_Scale;
    float lerpTime_Rotation;
    float lerpTime_FallingScale;

    float lerpTime_RotationLegs;
    float lerpTime_RotationTail;

    /// <summary>
    /// Pose captured when a jump, fall or boarding starts; the ease-to-rest helpers lerp from these
    /// toward identity rotation and Y scale 1.
    /// </summary>
    Quaternion jumpStartRotation;
    Quaternion jumpStartRotationFrontLegs;
    Quaternion jumpStartRotationBackLegs;

    float jumpStartScale;
    float jumpFallingStartScale;

    private enum PlayerState
    {
        None,
        Idle,
        Running,
        Jump
    }

    /// <summary>
    /// Set by PlayerIsOnBoat; while true, a landing leaves the state unchanged.
    /// </summary>
    bool playerIsOnVehicle = false;

    /// <summary>
    /// Subscribed while enabled and removed in OnDisable, so a disabled component receives no
    /// events.
    /// </summary>
    void OnEnable()
    {
        EventManager.onPlayerJump += OnJump;
        EventManager.onPlayerStartFalling += OnPlayerStartFalling;
        EventManager.onPlayerLanding += OnLanding;
        EventManager.onStartWinAnim += StartWinAnim;
        EventManager.onPlayerIsOnVehicle += PlayerIsOnBoat;
    }

    void OnDisable()
    {
        EventManager.onPlayerJump -= OnJump;
        EventManager.onPlayerStartFalling -= OnPlayerStartFalling;
        EventManager.onPlayerLanding -= OnLanding;
        EventManager.onStartWinAnim -= StartWinAnim;
        EventManager.onPlayerIsOnVehicle -= PlayerIsOnBoat;
    }

    void Start()
    {
        StartCoroutine(PlayerAnimation_Coroutine());

        // Fetched after the coroutine starts; the coroutine never reads it, only OnLanding does.
        inputManager = GetComponentInParent<InputManager>();
    }

    /// <summary>
    /// Runs once per frame until StartWinAnim stops it; the start values below are taken once, so
    /// the squash always returns to the scale the object had on its first frame.
    /// </summary>
    IEnumerator PlayerAnimation_Coroutine()
    {
        playerState = PlayerState.Running;

        // Starting this timer at its full duration keeps the elastic stretch from playing until a
        // landing resets it to zero.
        lerpTime_FallingScale = fallingScaleDurration;

        float percentage_Scale = 0.0f;
        float percentage_Rotation = 0.0f;
        float percentage_LegRotation = 0.0f;
        float percentage_TailRotation = 0.0f;

        Vector3 startScale = transform.localScale;
        Quaternion startRotation = transform.localRotation;
        Quaternion fromRotation = Quaternion.Euler(-rotationSize, 0.0f, 0.0f);
        Quaternion toRotation = Quaternion.Euler(rotationSize, 0.0f, 0.0f);

        Quaternion fromRotationConst = fromRotation;
        Quaternion toRotationConst = toRotation;

        Quaternion backLegStartRotation = backLegRight.transform.localRotation;
        Quaternion frontLegStartRotation = frontLegRight.transform.localRotation;
        Quaternion legFromRotation = Quaternion.Euler(0f, 0f, -legsRotationSize);
        Quaternion legToRotation = Quaternion.Euler(0f, 0f, legsRotationSize);

        Quaternion tailStartRotation = tailTransform.localRotation;
        Quaternion tailFromRotation = Quaternion.Euler(-tailRotationSize, 0f, 0f);
        Quaternion tailToRotation = Quaternion.Euler(tailRotationSize, 0f, 0f);

        while (true)
        {

            switch (playerState)
            {
                case PlayerState.Running:

                    //Scale anim
                    Vector3 scale = transform.localScale;

                    // With animSpeedScale 0.4: at 0.2 s the first branch gives 0.5, halfway down
                    // to scaleSize; at 0.6 s the second gives (0.6 - 0.4) / 0.4 = 0.5, halfway
                    // back; past 0.8 s the timer wraps to 0 and this frame keeps the current
                    // scale.
                    lerpTime_Scale += Time.deltaTime;
                    if (lerpTime_Scale <= animSpeedScale)
                    {
                        percentage_Scale = lerpTime_Scale / animSpeedScale;

                        scale.y = Mathf.LerpUnclamped(startScale.y, scaleSize, percentage_Scale);
                    }
                    else if (lerpTime_Scale <= animSpeedScale * 2.0f)
                    {
                        percentage_Scale = (lerpTime_Scale - animSpeedScale) / animSpeedScale;

                        scale.y = Mathf.LerpUnclamped(scaleSize, startScale.y, percentage_Scale);
                    }
                    else
                    {
                        lerpTime_Scale = 0.0f;
                    }
                    transform.localScale = scale;


                    //Rotate anim
                    Quaternion rotate = transform.localRotation;

                    lerpTime_Rotation += Time.deltaTime;
                    if (lerpTime_Rotation <= animSpeedRotate)
                    {
                        percentage_Rotation = lerpTime_Rotation / animSpeedRotate;

                        // The sway sets the rotation outright between the two fixed angles rather
                        // than adding to the current one, so any earlier rotation is replaced.
                        rotate = Quaternion.LerpUnclamped(fromRotation, toRotation, percentage_Rotation);
                    }
                    else if (lerpTime_Rotation <= animSpeedRotate * 2.0f)
                    {
                        percentage_Rotation = (lerpTime_Rotation - animSpeedRotate) / animSpeedRotate;

                        rotate = Quaternion.LerpUnclamped(toRotation, fromRotation, percentage_Rotation);
                    }
                    else
                    {
                        lerpTime_Rotation = 0.0f;
                    }
                    transform.localRotation = rotate;

                    // Counts only while below its duration, so once the stretch finishes it idles
                    // until a state event zeroes the timer.
                    if (lerpTime_FallingScale < fallingScaleDurration)
                    {
                        lerpTime_FallingScale += Time.deltaTime;
                        float percentage = lerpTime_FallingScale / fallingScaleDurration;

                        // LerpUnclamped below lets any eased value outside 0 to 1 carry through to
                        // the scale instead of being clipped.
                        percentage = Tweener.Interpolation(percentage, Tweener.EaseType.EaseOutElastic);

                        Vector3 fallingScale = fallingTrasform.localScale;
                        fallingScale.y = Mathf.LerpUnclamped(FallingScaleSize, 1.0f, percentage);
                        fallingTrasform.localScale = fallingScale;
                    }

                    Quaternion backLegRotation = backLegRight.localRotation;
                    Quaternion frontLegRotation = frontLegRight.localRotation;

                    lerpTime_RotationLegs += Time.deltaTime;
                    if (lerpTime_RotationLegs <= animLegsRotationSpeed)
                    {
                        percentage_LegRotation = lerpTime_RotationLegs / animLegsRotationSpeed;

                        // Back and front legs run the same curve in opposite directions, so one
                        // swings forward while the other swings back; the clamped Lerp keeps them
                        // within the swing range.
                        backLegRotation = Quaternion.Lerp(legFromRotation, legToRotation, percentage_LegRotation);
                        frontLegRotation = Quaternion.Lerp(legToRotation, legFromRotation, percentage_LegRotation);

                    }
                    else if (lerpTime_RotationLegs <= animLegsRotationSpeed * 2.0f)
                    {
                        percentage_LegRotation = (lerpTime_RotationLegs - animLegsRotationSpeed) / animLegsRotationSpeed;

                        backLegRotation = Quaternion.Lerp(legToRotation, legFromRotation, percentage_LegRotation);
                        frontLegRotation = Quaternion.Lerp(legFromRotation, legToRotation, percentage_LegRotation);

                    }
                    else
                    {
                        lerpTime_RotationLegs = 0.0f;
                    }


                    backLegRight.localRotation = backLegRotation;
                    frontLegRight.localRotation = frontLegRotation;
                    // The left back leg copies the right front leg, pairing those two in phase.
                    backLegLeft.localRotation = frontLegRotation;

                    Quaternion tailRotation = tailTransform.localRotation;

                    lerpTime_RotationTail += Time.deltaTime;
                    if (lerpTime_RotationTail <= animTailRotationSpeed)
                    {
                        percentage_TailRotation = lerpTime_RotationTail / animTailRotationSpeed;

                        // Same two-half pattern as the squash: at 0.5 s and 2 degrees, the tail
                        // goes from -2 to +2 degrees in the first 0.5 s and back in the next.
                        tailRotation = Quaternion.LerpUnclamped(tailFromRotation, tailToRotation, percentage_TailRotation);
                    }
                    else if (lerpTime_RotationTail <= animTailRotationSpeed * 2.0f)
                    {
                        percentage_TailRotation = (lerpTime_RotationTail - animTailRotationSpeed) / animTailRotationSpeed;
                        tailRotation = Quaternion.LerpUnclamped(tailToRotation, tailFromRotation, percentage_TailRotation);
                    }
                    else
                    {
                        lerpTime_RotationTail = 0.0f;
                    }
                    tailTransform.localRotation = tailRotation;

                    break;

                case PlayerState.Jump:

                    //reset animation values
                    percentage_Scale = 0.0f;
                    percentage_Rotation = 0.0f;
                    percentage_TailRotation = 0.0f;

                    //start animations from player jump start position
                    RotateLegsToStartPosition();
					RotatePlayerToStartPosition();
                    ScalePlayerToStartPosition();
                    ScaleFallingTransformToStartPosition();
                    break;

                // Same settle as Jump, entered while riding a vehicle, starting from the pose
                // captured in PlayerIsOnBoat.
                case PlayerState.Idle:
                    percentage_Scale = 0.0f;
                    percentage_Rotation = 0.0f;

                    RotateLegsToStartPosition();
					RotatePlayerToStartPosition();
                    ScalePlayerToStartPosition();
                    ScaleFallingTransformToStartPosition();
                    break;
            }

            // Yielding null resumes this loop on the next frame, so Time.deltaTime advances each
            // timer by one frame's time.
            yield return null;
        }
    }

    /// <summary>
    /// A fall without a jump takes the same path as a jump.
    /// </summary>
    void OnPlayerStartFalling()
    {
        OnJump(false);
    }

    /// <summary>
    /// Forces the legs to -60 degrees on Z and the tail level first, so the leg values captured
    /// just after are that fixed pose rather than wherever the running loop left them; body
    /// rotation and scales are captured as they are.
    /// </summary>
    void OnJump(bool repeated)
    {
        frontLegRight.localRotation = Quaternion.Euler(0.0f, 0.0f, -60.0f);
        backLegRight.localRotation = Quaternion.Euler(0.0f, 0.0f, -60.0f);
        backLegLeft.localRotation = Quaternion.Euler(0.0f, 0.0f, -60.0f);
        tailTransform.localRotation = Quaternion.Euler(Vector3.zero);

        jumpStartRotation = transform.localRotation;
        jumpStartRotationFrontLegs = frontLegRight.localRotation;
        jumpStartRotationBackLegs = backLegRight.localRotation;

        jumpStartScale = transform.localScale.y;
        jumpFallingStartScale = fallingTrasform.localScale.y;

        // Zeroing the timers lets each ease-to-rest helper run its full duration from this pose.
        ResetLerpTimes();

        playerState = PlayerState.Jump;
    }

    void OnLanding()
    {
        ResetLerpTimes();


        // While input is held or the player is on a vehicle the state stays as it was, so a landed
        // jump keeps settling to rest instead of resuming the run.
        if (!inputManager.input && !playerIsOnVehicle)
        {
            playerState = PlayerState.Running;
        }

    }

    /// <summary>
    /// Boarding captures the current pose without forcing the legs and switches to Idle to ease it
    /// to rest; leaving resumes the running loop with fresh timers.
    /// </summary>
    void PlayerIsOnBoat(bool onBoat)
    {
        ResetLerpTimes();

        playerIsOnVehicle = onBoat;

        if (onBoat)
        {
            jumpStartRotation = transform.localRotation;
            jumpStartRotationFrontLegs = frontLegRight.localRotation;
            jumpStartRotationBackLegs = backLegRight.localRotation;

            jumpStartScale = transform.localScale.y;
            jumpFallingStartScale = fallingTrasform.localScale.y;

            playerState = PlayerState.Idle;
        }
        else
        {
            playerState = PlayerState.Running;
        }

    }

    void ResetLerpTimes()
    {
        lerpTime_Scale = 0.0f;
        lerpTime_Rotation = 0.0f;
        lerpTime_Scale = 0.0f;
        lerpTime_FallingScale = 0.0f;
        lerpTime_RotationLegs = 0.0f;
        lerpTime_RotationTail = 0.0f;
    }

    /// <summary>
    /// StopAllCoroutines also ends the endless animation loop and any other sequence on this
    /// component, so nothing overwrites the settle.
    /// </summary>
    void StartWinAnim()
    {
        StopAllCoroutines();
        StartCoroutine(StopAnim_Coroutine(0.3f));
    }

    /// <summary>
    /// Over time seconds, eases Y scale to 1 and rotation to identity from wherever they were,
    /// using easeRotate; only a set PlayerInfo.win continues to the spin.
    /// </summary>
    IEnumerator StopAnim_Coroutine(float time)
    {
        Quaternion startRotatePoint = transform.localRotation;
        Quaternion endRotatePoint = Quaternion.Euler(Vector3.zero);
        Vector3 startScalePoint = transform.localScale;

        float lerpTime = 0.0f;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;

            float perc = lerpTime / time;
            perc = Tweener.Interpolation(perc, easeRotate);

            Vector3 scale = transform.localScale;
            scale.y = Mathf.LerpUnclamped(startScalePoint.y, 1.0f, perc);

            transform.localScale = scale;

            Quaternion rotate = transform.localRotation;
            rotate = Quaternion.LerpUnclamped(startRotatePoint, endRotatePoint, perc);

            transform.localRotation = rotate;

            yield return null;
        }

        if (PlayerInfo.win)
        {
            StartCoroutine(FinalRotation(3.0f));
        }
    }

    /// <summary>
    /// Lifts the object 2.5 units over time seconds with EaseOutSine while spinning about the
    /// vertical axis through a point 1.5 above it; since that axis passes through the object's
    /// position, only its facing changes, not its X or Z.
    /// </summary>
    IEnumerator FinalRotation(float time)
    {
        float startPos = transform.position.y;
        float endPos = transform.position.y + 2.5f;

        float lerpTime = 0.0f;
        float rotateL = 1.0f;
        float rotation = 0.0f;

        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;

            // The per-frame angle is deltaTime times a factor that grows by 8 each frame, so the
            // spin speeds up with frame count: at 60 fps the factor is about 1433 on frame 180,
            // roughly 24 degrees per frame.
            rotation = Time.deltaTime * rotateL;
            rotateL = rotateL + 8.0f;
            transform.RotateAround(
                               new Vector3(transform.position.x,
                                           transform.position.y + 1.5f,
                                           transform.position.z),
                               new Vector3(0, 360f), rotation);


            float perc = lerpTime / time;
            perc = Tweener.Interpolation(perc, Tweener.EaseType.EaseOutSine);

            Vector3 pos = transform.position;
            pos.y = Mathf.Lerp(startPos, endPos, perc);
            transform.position = pos;

            yield return null;
        }

        // After the rise, keeps spinning every frame by the last frame's angle until the game
        // object is deactivated or destroyed.
        while (true)
        {
            transform.RotateAround(transform.position, new Vector3(0, 360f), rotation);

            yield return null;
        }
    }

    /// <summary>
    /// Eases body rotation from jumpStartRotation to identity over animSpeedRotate; once the timer
    /// passes that duration it does nothing.
    /// </summary>
    void RotatePlayerToStartPosition()
    {
        if (lerpTime_Rotation < animSpeedRotate)
        {
            lerpTime_Rotation = lerpTime_Rotation + Time.deltaTime;
            float perc = lerpTime_Rotation / animSpeedRotate;

            Quaternion rotate = transform.localRotation;
            rotate = Quaternion.Lerp(jumpStartRotation, Quaternion.Euler(Vector3.zero), perc);
            transform.localRotation = rotate;
        }
    }

    /// <summary>
    /// Uses twice the half-cycle, so at 0.5 s the legs take 1 s to settle; the left back leg again
    /// mirrors the front leg.
    /// </summary>
    void RotateLegsToStartPosition()
    {
        if (lerpTime_RotationLegs < animLegsRotationSpeed * 2.0f)
        {
            lerpTime_RotationLegs = lerpTime_RotationLegs + Time.deltaTime;
            float perc = lerpTime_RotationLegs / (animLegsRotationSpeed * 2.0f);

            Quaternion frontLegRotation = frontLegRight.localRotation;
            Quaternion backLegRotation = backLegRight.localRotation;

            frontLegRotation = Quaternion.Lerp(jumpStartRotationFrontLegs, Quaternion.Euler(Vector3.zero), perc);
            backLegRotation = Quaternion.Lerp(jumpStartRotationBackLegs, Quaternion.Euler(Vector3.zero), perc);

            frontLegRight.localRotation = frontLegRotation;
            backLegRight.localRotation = backLegRotation;
            backLegLeft.localRotation = frontLegRotation;
        }
    }

    /// <summary>
    /// Eases Y scale from jumpStartScale to 1 over animSpeedScale.
    /// </summary>
    void ScalePlayerToStartPosition()
    {
        if (lerpTime_Scale < animSpeedScale)
        {
            lerpTime_Scale = lerpTime_Scale + Time.deltaTime;
            float perc = lerpTime_Scale / animSpeedScale;

            Vector3 scale = transform.localScale;
            scale.y = Mathf.Lerp(jumpStartScale, 1.0f, perc);
            transform.localScale = scale;

        }
    }

    /// <summary>
    /// Same elastic stretch as the running branch, but starting from the captured
    /// jumpFallingStartScale and using a clamped Lerp.
    /// </summary>
    void ScaleFallingTransformToStartPosition()
    {
        if (lerpTime_FallingScale < fallingScaleDurration)
        {
            lerpTime_FallingScale = lerpTime_FallingScale + Time.deltaTime;
            float perc = lerpTime_FallingScale / fallingScaleDurration;
            perc = Tweener.Interpolation(perc, Tweener.EaseType.EaseOutElastic);

            Vector3 scale = fallingTrasform.localScale;
            scale.y = Mathf.Lerp(jumpFallingStartScale, 1.0f, perc);
            fallingTrasform.localScale = scale;
        }

    }
}
