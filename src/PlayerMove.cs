/*
 * Moves a side-scrolling runner with a coroutine that shifts it right by speed times deltaTime
 * each frame, keeps it on flat ground, drops it along a cosine curve past a ledge, and runs
 * sine-shaped jumps on input or inside jump triggers. At Awake the ground colliders become
 * Platform records sorted by x, and the ledges where the ground breaks become right points.
 * Coroutines advance the current platform and the current right point as the bottom-left marker
 * passes them. Landings are found by testing a diagonal segment against upcoming platform tops,
 * and a miss starts a fall-out death.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerMove : MonoBehaviour
{
    const float gridSize = 1;
    public float playerStartPos = 8;
    private float playerSpeed;
    private float bigJumpSize = 2;
    /// <summary>
    /// Shared across instances and read each frame by Update to size the step; the speed coroutines
    /// overwrite it, so any writer changes how far the move coroutine advances.
    /// </summary>
    public static float speed;
    /// <summary>
    /// Set by CalculateFallingPoints: true when the landing ray hit no platform and the player
    /// drops off the level, false when a landing was found.
    /// </summary>
    public static bool fallingOut;

    private Transform _transform;
    /// <summary>
    /// Hides Component.transform with a cached lookup; every position read and write in this class
    /// goes through it.
    /// </summary>
    public new Transform transform
    {
        get
        {
            if (_transform == null)
            {
                _transform = base.transform;
            }
            return _transform;
        }

    }

    #region Events
    private void OnEnable()
    {
        EventManager.onPlayerStopMove += PlayerIsDeath;
        EventManager.onPlayerWin += PlayerWin;
    }
    private void OnDisable()
    {
        EventManager.onPlayerStopMove -= PlayerIsDeath;
        EventManager.onPlayerWin -= PlayerWin;
        StopAllCoroutines();
    }
    void OnDestroy()
    {
        StopAllCoroutines();
    }
    #endregion

    void Awake()
    {

        // Moves the player playerStartPos units left of where it was placed, 8 by default, before
        // any platform or right point is measured.
        transform.position = new Vector3(transform.position.x - playerStartPos, transform.position.y);

        playerSpeed = GetComponent<PlayerSpeed>().Speed;
        speed = playerSpeed;

        // FindWithTag returns null when no object has the tag, so the scene must contain
        // GroundColliders and, below, LevelEndPoint, or Awake throws.
        groundColliders = GameObject.FindWithTag("GroundColliders").transform;
        inputManager = GetComponent<InputManager>();

        // Order matters: InitializePlayer fills playerHalfSize, which SetRightEndPoint adds;
        // FillAllPlatforms needs groundColliders and must precede RightPoints; both coroutines
        // index the arrays built here.
        InitializePlayer();
        FillAllPlatforms();
        RightPoints();
        StartCoroutine(SwitchRightPointFirstTime());
        StartCoroutine(SetCurrentPlatform());

        // Kept as one instance so WinJump_Coroutine can stop this exact loop with StopCoroutine;
        // Start begins it.
        move_Coroutine = Move_Coroutine();
        endPointPosition = GameObject.FindWithTag("LevelEndPoint").transform.position.x;
    }
    void Start()
    {
        StartCoroutine(move_Coroutine);
        StartCoroutine(SwitchRightPoint());
    }

    /// <summary>
    /// Runs every physics step while overlapping: inside a BigJump zone the multiplier is 2 (case
    /// 10), and bigJump makes the move loop start a jump.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("BigJump"))
        {
            bigJumpSize = SetJumpMultiplier(10);
            bigJump = true;
        }
        if (other.gameObject.CompareTag("DebugJump"))
        {
            debugJump = true;
        }
    }
    /// <summary>
    /// Leaving a BigJump zone resets the multiplier to 1, since 5 has no case and hits the default.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("BigJump"))
        {
            bigJumpSize = SetJumpMultiplier(5);
            bigJump = false;
        }
        if (other.gameObject.CompareTag("DebugJump"))
        {
            debugJump = false;
        }
    }
    /// <summary>
    /// Eases speed from its current value to 0 over time seconds and leaves it at 0.
    /// </summary>
    void PlayerIsDeath(float time, Tweener.EaseType ease)
    {
        StartCoroutine(SpeedDown_Coroutine(0, speed, time, ease, true));
    }
    void PlayerWin(OnWin onWin)
    {
        StartCoroutine(WinJump_Coroutine());
    }
    /// <summary>
    /// Waits until the player is 12 units past the end point, then eases speed to 0 over 22.75 /
    /// speed seconds and raises bigJump with multiplier 2 for one frame for the move loop to read.
    /// It then waits until x passes the end point plus 20 or speed reaches 0, stops the stored move
    /// coroutine, snaps x there, and raises the win animation a frame later.
    /// </summary>
    IEnumerator WinJump_Coroutine()
    {
        float startingPos = endPointPosition;
        while (transform.position.x < endPointPosition + 12)
        {
            yield return null;
        }
        float timeToEnd = 22.75f / speed;
        StartCoroutine(SpeedDown_Coroutine(0, speed, timeToEnd, Tweener.EaseType.EaseOutSine, true));
        bigJumpSize = SetJumpMultiplier(10);
        bigJump = true;
        EventManager.OnPlayerJump(false);
        EventManager.OnPlayerBigJump();
        yield return null;
        
        bigJump = false;

        while(transform.position.x <= startingPos + 20)
        {
            if (speed <= 0)
            {
                break;
            }
            yield return null;
        }
        StopCoroutine(move_Coroutine);
        transform.position = new Vector3(startingPos + 20, transform.position.y);
        yield return null;
        EventManager.OnStartWinAnim();
    }
    /// <summary>
    /// Eases speed from newSpeedValue up to the playerSpeed argument, which shadows the field.
    /// LerpUnclamped lets an overshooting ease curve pass the ends; the final line pins the exact
    /// target, and a time of 0 skips the loop and sets it at once.
    /// </summary>
    IEnumerator SpeedUp_Coroutine(float newSpeedValue, float playerSpeed, float time, Tweener.EaseType ease)
    {
        float lerpTime = 0;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float t = lerpTime / time;
            float perc = Tweener.Interpolation(t, ease);
            speed = Mathf.LerpUnclamped(newSpeedValue, playerSpeed, perc);
            yield return null;
        }
        speed = playerSpeed;
    }
    /// <summary>
    /// Same easing in the other direction, from playerSpeed to newSpeedValue. keepSlow decides
    /// whether speed stays at the new value or snaps back to the start: speed 12, target 0, time 1
    /// and keepSlow true ends at 0 after about one second.
    /// </summary>
    IEnumerator SpeedDown_Coroutine(float newSpeedValue, float playerSpeed, float time, Tweener.EaseType ease, bool keepSlow)
    {
        float lerpTime = 0;
        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;
            float t = lerpTime / time;
            float perc = Tweener.Interpolation(t, ease);
            speed = Mathf.LerpUnclamped(playerSpeed, newSpeedValue, perc);
            yield return null;
        }
        if (keepSlow)
        {
            speed = newSpeedValue;
        }
        else
        {
            speed = playerSpeed;
        }
    }
    /// <summary>
    /// Maps n to n / 5 for 3, 4 and 6 to 12, so 10 gives 2 and 12 gives 2.4; 5 and any other number
    /// fall to the default 1.
    /// </summary>
    float SetJumpMultiplier(int bigJumpNumber)
    {
        float returnedValue;
        switch (bigJumpNumber)
        {
            case 3:
                returnedValue = 0.6f;
                break;
            case 4:
                returnedValue = 0.8f;
                break;
            case 6:
                returnedValue = 1.2f;
                break;
            case 7:
                returnedValue = 1.4f;
                break;
            case 8:
                returnedValue = 1.6f;
                break;
            case 9:
                returnedValue = 1.8f;
                break;
            case 10:
                returnedValue = 2;
                break;
            case 11:
                returnedValue = 2.2f;
                break;
            case 12:
                returnedValue = 2.4f;
                break;
            default:
                returnedValue = 1;
                break;
        }
        return returnedValue;
    }

    /// <summary>
    /// Rebuilds the right points and starts fresh move and tracking coroutines. rightPointIndex and
    /// currentPlatformIndex are not reset, so their searches resume from the current positions.
    /// </summary>
    public void StartMove()
    {
        RightPoints();
        StartCoroutine(SwitchRightPointFirstTime());
        StartCoroutine(SetCurrentPlatform());

        StartCoroutine(Move_Coroutine());
        StartCoroutine(SwitchRightPoint());
    }

    #region Move
    #region Changable_Variables
    bool bigJump = false;
    bool debugJump = false;
    float moveRightValue;
    /// <summary>
    /// Frequency factors for the sine rise in Jump and the cosine drop in JumpDown, applied to the
    /// horizontal distance covered.
    /// </summary>
    readonly float sinNumberJump = 0.7377609f;
    readonly float cosNumberFall = 0.5235988f;
    readonly float jumpHigh = 2.5f;
    /// <summary>
    /// Offset from take-off to the jump's middle point, where the sine rise gives way to the
    /// 45-degree descent; CalculateJumpEnd scales it by the big-jump multiplier.
    /// </summary>
    Vector2 jumpNumbers = new Vector2(2.8f, 2.2f);
    /// <summary>
    /// PlayerWillDie raises death once the player is this many units below the platform it fell
    /// from.
    /// </summary>
    public float levelEnd = 5;
    /// <summary>
    /// The current right point shifted by half the player's size; when the running player's x
    /// reaches it, the move loop begins a drop.
    /// </summary>
    Vector2 rightEndPoint;
    #endregion

    #region Platforms
    Bounds playerBounds;
    //Used to map all platforms
    Collider2D[] allColliders;
    Platform[] platforms;
    Platform currentPlatform;
    public Transform bottomLeftPoint;
    public Transform bottomRightPoint;
    /// <summary>
    /// Advanced with post-increment, so after a step it sits one past the platform stored in
    /// currentPlatform.
    /// </summary>
    int currentPlatformIndex = 0;
    #endregion
    #region RightPoints
    Transform groundColliders;
    /// <summary>
    /// Top-right corners where the ground breaks, in x order, followed by the level's last corner
    /// and a far point beyond it.
    /// </summary>
    Vector3[] rightPoints;
    int rightPointIndex = 0;
    Vector3 playerHalfSize;

    Vector3 lastLevelPoint;
    #endregion
    IEnumerator move_Coroutine;
    bool input = false;
    InputManager inputManager;
    float endPointPosition;
    #region Move_Logic
    //actual running process
    IEnumerator Move_Coroutine()
    {
        // currentPosition carries the position between frames; each branch writes it to the
        // transform only while it stays inside the current run or arc.
        Vector2 currentPosition = transform.position;
        while (true)//Player has to move ALWAYS
        {
            //Player has no input => keep running, until player has input
            while (!inputManager.input  && !bigJump)//need to wait until player jump, because of Jump() has own Move()
            {
                if (bigJump)
                {
                    
                    break;
                }
                // Leaves the running loop so the jump branch below starts a jump even without
                // input.
                if (debugJump)
                {
                    break;
                }
                currentPosition = MoveRight(currentPosition);//setting position, and move player to the right
                //check if is time to move to new position
                if (currentPosition.x < rightEndPoint.x)
                {
                    SetTransformPosition(currentPosition);
                }
                else
                {
                    //destination of the jump and jump shape
                    Vector2 jumpMiddlePoint = CalculateJumpMiddlePoint(2, -1, rightEndPoint);
                    Vector3 jumpEndPoint = CalculateFallingPoints(jumpMiddlePoint, 20);

                    Vector3 startPosition = transform.position;
                    // Distance already run past the ledge, fed into the cosine so the drop starts
                    // where the player actually is.
                    float elapsed = currentPosition.x - rightEndPoint.x;
                    EventManager.OnPlayerStartFalling();

                    // A separate copy for the drop's first frame, measured from the last written
                    // position rather than currentPosition; only the resulting y is kept.
                    float ellapsed01 = transform.position.x - rightEndPoint.x;
                    Vector3 pos = JumpDown(ref ellapsed01, currentPosition, startPosition, cosNumberFall);
                    currentPosition.y = pos.y;
                    SetTransformPosition(currentPosition);

                    yield return null;
                    while (currentPosition.x < jumpEndPoint.x)
                    {
                        
                        // Before the middle point the cosine curve sets y; from there on MoveDown
                        // descends one unit down per unit right.
                        if (transform.position.x < jumpMiddlePoint.x)
                        {
                            currentPosition = JumpDown(ref elapsed, currentPosition, startPosition, cosNumberFall);
                        }
                        if (transform.position.x >= jumpMiddlePoint.x)
                        {
                            currentPosition = MoveDown(currentPosition);
                        }
                        if (currentPosition.x < jumpEndPoint.x)
                        {
                            SetTransformPosition(currentPosition);
                        }
                        else
                        {
                            // Landing pins y to the landing height. If the player already stands
                            // past the current right point, which SwitchRightPoint may have moved,
                            // a new drop is set up at once.
                            currentPosition.y = jumpEndPoint.y;
                            SetTransformPosition(currentPosition);

                            if (transform.position.x > rightEndPoint.x)
                            {
                                jumpMiddlePoint = CalculateJumpMiddlePoint(2, -1, rightEndPoint);
                                jumpEndPoint = CalculateFallingPoints(jumpMiddlePoint, 20);

                                startPosition = transform.position;
                                elapsed = currentPosition.x - rightEndPoint.x;
                                
                                ellapsed01 = transform.position.x - rightEndPoint.x;
                                pos = JumpDown(ref ellapsed01, currentPosition, startPosition, cosNumberFall);
                                currentPosition.y = pos.y;
                                SetTransformPosition(currentPosition);
                            }
                            if (PlayerInfo.death == false)
                            {
                                EventManager.OnPlayerLanding();
                            }
                            // currentPosition.x is now at or past jumpEndPoint, so continue ends
                            // the loop without waiting a frame.
                            continue;
                        }
                        yield return null;
                    }

                }
                yield return null;
            }

            //player jump
            if (inputManager.input || bigJump || debugJump)
            {
                // With bigJump the sine frequency is divided by the multiplier, and the height and
                // middle offset are multiplied by it. With multiplier 2, height 2.5 becomes 5 and
                // offset (2.8, 2.2) becomes (5.6, 4.4), so the arc is twice as wide and high.
                // Without bigJump the base values are used even if the multiplier is not 1.
                float magicNumber = CalculateMagicNum(sinNumberJump, bigJumpSize);
                float jumpSize = CalculateJumpHigh(jumpHigh, bigJumpSize);
                Vector2 jumpEnd = CalculateJumpEnd(jumpNumbers, bigJumpSize);

                Vector2 jumpMiddlePoint = CalculateJumpMiddlePoint(jumpEnd.x, jumpEnd.y, transform.position);
                Vector3 jumpEndPoint = CalculateFallingPoints(jumpMiddlePoint, 20);

                Vector3 startPosition = transform.position;
                float elapsed = 0;

                // Moves the right point past the landing spot, so after landing the run does not
                // drop at a ledge that was jumped over.
                SwitchRightPointWhenJumping(jumpEndPoint);//if jumps over some platforms

                // Jump events are raised only while the level is neither lost nor won.
                if (PlayerInfo.death == false && PlayerInfo.win == false)
                {
                    if (bigJump)
                    {
                        EventManager.OnPlayerBigJump();
                    }

                    EventManager.OnPlayerJump(false);
                }

                while (currentPosition.x < jumpEndPoint.x)// check if end point is reached (untill player drops)
                {

                    // Same rise-then-descent split as the drop, but the sine curve drives the
                    // rise.
                    if (transform.position.x < jumpMiddlePoint.x)//if player is on rising part - jump
                    {
                        currentPosition = Jump(ref elapsed, currentPosition, startPosition, magicNumber, jumpSize);//calculate new position
                    }
                    if (transform.position.x >= jumpMiddlePoint.x)//if player is on falling part
                    {
                        if (transform.position.x < jumpEndPoint.x)
                        {
                            currentPosition = MoveDown(currentPosition);//move right and down
                        }
                    }
                    if (currentPosition.x < jumpEndPoint.x)//if player is on jump, just update position
                    {
                        SetTransformPosition(currentPosition);
                    }
                    else
                    {
                        // Reached the landing: held input chains a new jump that starts at the
                        // landing point; otherwise the player lands and the run loop resumes.
                        startPosition = jumpEndPoint;
                        if (inputManager.input)//if input exist
                        {
                            // tmpElapsed, taken from the last written x, places the first frame of
                            // the new arc; elapsed, taken from currentPosition, carries on in
                            // later frames.
                            float tmpElapsed = transform.position.x - jumpEndPoint.x;

                            elapsed = currentPosition.x - jumpEndPoint.x;
                            magicNumber = CalculateMagicNum(sinNumberJump, bigJumpSize);
                            jumpSize = CalculateJumpHigh(jumpHigh, bigJumpSize);
                            jumpEnd = CalculateJumpEnd(jumpNumbers, bigJumpSize);
                            jumpMiddlePoint = CalculateJumpMiddlePoint(jumpEnd.x, jumpEnd.y, jumpEndPoint);
                            jumpEndPoint = CalculateFallingPoints(jumpMiddlePoint, 20);

                            SwitchRightPointWhenJumping(jumpEndPoint);//is player jumps over some next platforms

                            Vector3 pos = Jump(ref tmpElapsed, currentPosition, startPosition, magicNumber, jumpSize);
                            currentPosition.y = pos.y;
                            SetTransformPosition(currentPosition);
                            if (PlayerInfo.death == false && PlayerInfo.win == false)
                            {
                                if (bigJump)
                                {
                                    EventManager.OnPlayerBigJump();
                                }

                                // The true argument marks a chained jump, against false for a jump
                                // from the run.
                                EventManager.OnPlayerJump(true);
                                if (PlayerInfo.death == false)
                                {
                                    EventManager.OnPlayerLanding();
                                }
                            }
                               
                        }
                        else
                        {
                            currentPosition.y = jumpEndPoint.y;
                            SetTransformPosition(currentPosition);
                            if (PlayerInfo.death == false)
                            {
                                EventManager.OnPlayerLanding();
                            }
                            // As in the drop loop, continue exits because the landing x has been
                            // reached.
                            continue;
                        }
                    }
                    yield return null;
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// Computes the step once per frame; Unity resumes yield return null coroutines after Update,
    /// so the move loop uses this frame's deltaTime. Speed 12 at 60 frames per second gives 0.2
    /// units per frame.
    /// </summary>
    void Update()
    {
        moveRightValue = speed * Time.deltaTime;
    }
    Vector3 MoveRight(Vector3 currentPosition)
    {
        currentPosition.x += moveRightValue;
        return currentPosition;
    }
    /// <summary>
    /// Equal x and y steps give a 45-degree descent, matching the diagonal ray
    /// CalculateFallingPoints casts.
    /// </summary>
    Vector3 MoveDown(Vector3 currentPosition)
    {
        currentPosition.x += moveRightValue;
        currentPosition.y -= moveRightValue;
        return currentPosition;
    }
    void SetTransformPosition(Vector3 currentPosition)
    {
        transform.position = currentPosition;
    }
    #endregion

    #region Jump_Logic
    /// <summary>
    /// elapsed is the horizontal distance since take-off and grows by the same step as x. y = start
    /// y + sin(elapsed × magicNumber) × jumpHigh therefore traces the arc by distance, not time,
    /// and keeps its shape at any speed.
    /// </summary>
    Vector3 Jump(ref float elapsed, Vector3 currentPos, Vector2 startPosition, float magicNumber, float jumpHigh)
    {
        currentPos.x += moveRightValue;//move hero to the right

        elapsed += moveRightValue;

        float y = Mathf.Sin(elapsed * magicNumber) * jumpHigh;//rising jump

        currentPos.y = y + startPosition.y;//falling jump

        return currentPos;
    }
    /// <summary>
    /// The y offset is 2·cos(elapsed × magicNumber) − 2, which is 0 at the ledge and curves
    /// downward as elapsed grows.
    /// </summary>
    Vector3 JumpDown(ref float elapsed, Vector3 currentPosition, Vector3 startPosition, float magicNumber)
    {
        currentPosition.x += moveRightValue;

        elapsed += moveRightValue;

        float y = (Mathf.Cos(elapsed * magicNumber) * 2) - 2;

        currentPosition.y = y + startPosition.y;
        return currentPosition;
    }
    /// <summary>
    /// These three methods return the base value unless the bigJump field is set; the field, not
    /// the multiplier, decides.
    /// </summary>
    float CalculateMagicNum(float magicNumber, float multiplicator)
    {
        float returnedValue;
        if (bigJump)//if player has triger bigJump
        {
            float num = 1 / multiplicator;
            returnedValue = magicNumber * num;
        }
        else
        {
            returnedValue = magicNumber;
        }
        return returnedValue;
    }
    float CalculateJumpHigh(float jumpHigh, float multiplicator)
    {
        float returnedValue;
        if (bigJump)//if player has triger bigJump
        {
            returnedValue = jumpHigh * multiplicator;
        }
        else
        {
            returnedValue = jumpHigh;
        }
        return returnedValue;
    }
    Vector2 CalculateJumpEnd(Vector2 jumpNumber, float multiplicator)
    {
        Vector2 returnedValue;
        if (bigJump)//if player has triger bigJump
        {
            returnedValue = jumpNumber;
            returnedValue *= multiplicator;
        }
        else
        {
            returnedValue = jumpNumber;
        }
        return returnedValue;
    }
    #endregion

    #region Jump_Helper_Methods
    /// <summary>
    /// Adds the offset to from; used with jumpNumbers for jumps and with (2, -1) for drops.
    /// </summary>
    Vector2 CalculateJumpMiddlePoint(float xJumpPos, float yJumpPos, Vector2 from)
    {
        float middlePointX = from.x + xJumpPos;
        float middlePointY = from.y + yJumpPos;
        Vector2 endPoint = new Vector2(middlePointX, middlePointY);
        return endPoint;
    }
    Vector2 CalculateJumpEndPoint(float jumpLength, Vector2 from)
    {
        float endX = from.x + jumpLength;
        Vector2 endPoint = new Vector2(endX, from.y);
        return endPoint;
    }
    /// <summary>
    /// Equal steps right and down, along the same 45-degree line as MoveDown.
    /// </summary>
    Vector2 CalculateJumpEndPointDown(float jumpLength, Vector2 from)
    {
        float endX = from.x + jumpLength;
        float endY = from.y - jumpLength;
        Vector2 endPoint = new Vector2(endX, endY);
        return endPoint;
    }
    /// <summary>
    /// Tests whether segment a1–a2 crosses segment b1–b2 by solving for the crossing parameters
    /// alpha and beta and requiring both to lie in [0, 1]; the sign branches check the fractions
    /// without dividing. Near-parallel segments count as no crossing. Example: a (0,0)–(2,-2) and b
    /// (-1,-1)–(3,-1) give alpha and beta of 4/8, crossing at (1,-1).
    /// </summary>
    bool SegmentIntersection(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2)
    {
        Vector2 a = a2 - a1;
        Vector2 b = b1 - b2;
        Vector2 c = a1 - b1;

        float alphaNumerator = b.y * c.x - b.x * c.y;
        float alphaDenominator = a.y * b.x - a.x * b.y;
        float betaNumerator = a.x * c.y - a.y * c.x;

        float beta_Denominator = alphaDenominator;
        bool doIntersect = true;

        if (Mathf.Abs(alphaDenominator) <= Mathf.Epsilon || Mathf.Abs(beta_Denominator) <= Mathf.Epsilon)
        {
            doIntersect = false;
        }
        else
        {
            if (alphaDenominator > 0)
            {
                if (alphaNumerator < 0 || alphaNumerator > alphaDenominator)
                {
                    doIntersect = false;
                }
            }
            else if (alphaNumerator > 0 || alphaNumerator < alphaDenominator)
            {
                doIntersect = false;
            }

            if (doIntersect && beta_Denominator > 0)
            {
                if (betaNumerator < 0 || betaNumerator > beta_Denominator)
                {
                    doIntersect = false;
                }
            }
            else if (betaNumerator > 0 || betaNumerator < beta_Denominator)
            {
                doIntersect = false;
            }
        }
        return doIntersect;
    }
    /// <summary>
    /// Shifts a center point by half the given size down and left to its bottom-left corner.
    /// </summary>
    Vector3 PointToLeftCorner(Vector3 point, Vector3 playerSize)
    {
        playerSize *= 0.5f;//bacause of unity
        point.x -= playerSize.x;
        point.y -= playerSize.y;
        return point;
    }
    /// <summary>
    /// Casts a segment rayLength units right and down from startPoint against the tops of up to 7
    /// platforms, starting at the current one. Each top is widened by almost half the player's
    /// width on the left and a full width on the right. Once the index reaches the last platform it
    /// stays there, so that platform is rechecked.
    /// </summary>
    Vector3 CalculateFallingPoints(Vector3 startPoint, float rayLength)
    {
        Vector3 from = startPoint;
        Vector3 to = new Vector3(from.x + rayLength, from.y - rayLength);

        bool fallDown = false;
        int index = currentPlatform.index;
        int platformsToCheck = 7;
        float playerX = 0.1f; 
        for(int i = 0; i < platformsToCheck; i++)
        {
            Vector3 platformTopLeft = new Vector3(platforms[index].topLeft.x - (playerHalfSize.x-playerX), platforms[index].topLeft.y);
            Vector3 platformTopRight = new Vector3(platforms[index].topRight.x + playerHalfSize.x*2, platforms[index].topRight.y);
            fallDown = SegmentIntersection(from, to, platformTopLeft, platformTopRight);
            if (fallDown)
            {
                break;
            }
            if(index < platforms.Length-1)
            {
                index++;
            }
            
        }
        
        // On a hit, x moves right by the drop height, as a 45-degree descent would, then both axes
        // shift by half the player's size: start (10, 5) onto a top at y 2 gives x 13, less half
        // the width.
        Vector2 returnedPosition = new Vector2(startPoint.x, platforms[index].topLeft.y);

        if (fallDown)
        {
            float fall = returnedPosition.y - startPoint.y;//falling to the platform
            returnedPosition.x -= fall;

            returnedPosition.x -= playerHalfSize.x;
            returnedPosition.y += playerHalfSize.y;
            fallingOut = false;
        }
        else
        {
            // No platform below: start watching for the fall-out death and aim the landing far
            // below and to the right, so the jump loops keep descending.
            fallingOut = true;
            StartCoroutine(PlayerWillDie(currentPlatform));
            returnedPosition.y = -66;
            returnedPosition.x = startPoint.x + 66;
        }
        return returnedPosition;
    }

    /// <summary>
    /// Waits until the player is levelEnd units below the platform's top edge, then raises death
    /// with 1, a non-zero number, unless the level is already won or lost.
    /// </summary>
    IEnumerator PlayerWillDie(Platform platform)
    {
        while (transform.position.y + levelEnd > platform.topRight.y)
        {
            yield return null;
        }
        if(PlayerInfo.death == false && PlayerInfo.win == false)
            EventManager.OnPlayerDeath(1);
    }
    #endregion

    #region FillPlatformsAndPoints
    void InitializePlayer()
    {
        playerBounds = GetComponent<Collider2D>().bounds;
        playerHalfSize = playerBounds.size * 0.5f;
    }
    /// <summary>
    /// Builds the Platform table from every Collider2D under the ground root, ordered by transform
    /// x through the given comparison. Each record keeps the collider's top-left and top-right
    /// bounds corners with the transform's z.
    /// </summary>
    void FillAllPlatforms()
    {
        currentPlatform = new Platform();
        allColliders = groundColliders.GetComponentsInChildren<Collider2D>();
        
        allColliders.Sort((Collider2D x, Collider2D y) => x.transform.position.x.CompareTo(y.transform.position.x));//Lambda
        
        platforms = new Platform[allColliders.Length];//array of all groundColliders on the scene + some more things
        for (int i = 0; i < allColliders.Length; i++)
        {
            Platform platform = new Platform();
            platform.collider = allColliders[i];
            platform.index = allColliders.IndexOf(allColliders[i]);
            platform.topLeft = new Vector3(platform.collider.bounds.min.x, platform.collider.bounds.max.y, platform.collider.transform.position.z);
            platform.topRight = new Vector3(platform.collider.bounds.max.x, platform.collider.bounds.max.y, platform.collider.transform.position.z);

            platforms[i] = platform;
        }
    }

    /// <summary>
    /// Two neighbouring platforms form one surface when their tops are at about the same height and
    /// the gap is at most 1 unit: tops ending at x 10 and starting at 10.8 on the same y join,
    /// while 11.5 does not. number must be below platforms.Length - 1.
    /// </summary>
    bool CheckRightPoint(int number)
    {
        bool currentValue = Mathf.Approximately(platforms[number].topRight.y, platforms[number + 1].topLeft.y);
        return currentValue && platforms[number].topRight.x + 1 >= platforms[number + 1].topLeft.x;
    }
    /// <summary>
    /// Counts breaks in a first pass to size the array, then stores each break's top-right corner
    /// in a second pass. It appends the last platform's top-right and a point at three times its x
    /// on the same height; 5 platforms with 2 breaks give an array of 5.
    /// </summary>
    void RightPoints()
    {
        int index = 0;
        for (int i = 0; i < platforms.Length - 1; i++)
        {
            if (!CheckRightPoint(i))
            {
                index++;
            }
        }
        rightPoints = new Vector3[index + 3];
        index = 0;
        for (int i = 0; i < platforms.Length - 1; i++)//array of every "segment"
        {
            if (!CheckRightPoint(i))
            {
                rightPoints[index] = platforms[i].topRight;
                index++;
            }
        }
        lastLevelPoint = platforms[platforms.Length - 1].topRight;
        rightPoints[index] = lastLevelPoint;
        index++;
        rightPoints[index] = new Vector3(lastLevelPoint.x * 3f, lastLevelPoint.y);
    }
    /// <summary>
    /// Advances currentPlatform while the bottom-left marker is past its right edge. The
    /// post-increment makes the first step re-read the same platform, so index 0 is assigned twice
    /// before index 1. The outer loop ends once the index passes the last platform, leaving
    /// currentPlatform at the last one.
    /// </summary>
    IEnumerator SetCurrentPlatform()
    {
        currentPlatform = platforms[currentPlatformIndex];//Array of all groundColliders + some things
        while (bottomLeftPoint.position.x > currentPlatform.topRight.x)
        {
            currentPlatform = platforms[currentPlatformIndex++];
        }
        while (currentPlatformIndex <= platforms.Length - 1)
        {
            while (bottomLeftPoint.position.x > currentPlatform.topRight.x && currentPlatformIndex < platforms.Length)
            {
                currentPlatform = platforms[currentPlatformIndex++];
            }
            yield return null;
        }
    }
    /// <summary>
    /// Runs once: skips right points already behind the marker at the start, then sets
    /// rightEndPoint.
    /// </summary>
    IEnumerator SwitchRightPointFirstTime()
    {
        while (bottomLeftPoint.position.x > rightPoints[rightPointIndex].x && rightPointIndex < rightPoints.Length - 1)
        {
            rightPointIndex++;
        }
        rightEndPoint = SetRightEndPoint(rightEndPoint);
        yield return null;
    }
    /// <summary>
    /// Steps at most one right point per frame when the marker passes rightEndPoint, stopping at
    /// the last entry.
    /// </summary>
    IEnumerator SwitchRightPoint()
    {
        while (true)
        {
            if (bottomLeftPoint.position.x > rightEndPoint.x && rightPointIndex < rightPoints.Length - 1)
            {
                rightPointIndex++;
                rightEndPoint = SetRightEndPoint(rightEndPoint);
            }
            yield return null;
        }
    }
    /// <summary>
    /// The argument is overwritten; the result is the right point at rightPointIndex shifted by
    /// half the player's size, so (20, 0) with half size (0.5, 0.5) becomes (20.5, 0.5).
    /// </summary>
    Vector3 SetRightEndPoint(Vector3 rightEndPoint)
    {
        rightEndPoint = rightPoints[rightPointIndex];
        rightEndPoint.x += playerHalfSize.x;
        rightEndPoint.y += playerHalfSize.y;
        return rightEndPoint;
    }
    /// <summary>
    /// Advances past every right point the landing x has passed, then one more if the landing
    /// height differs from that point's height; both steps stop at the last entry.
    /// </summary>
    void SwitchRightPointWhenJumping(Vector2 jumpEndPoint)
    {
        while (jumpEndPoint.x > rightEndPoint.x && rightPointIndex < rightPoints.Length - 1)
        {
            rightPointIndex++;
            rightEndPoint = SetRightEndPoint(rightEndPoint);
        }
        if(!Mathf.Approximately(jumpEndPoint.y, rightEndPoint.y) && rightPointIndex < rightPoints.Length - 1)
        {
            rightPointIndex++;
            rightEndPoint = SetRightEndPoint(rightEndPoint);
        }
    }
    #endregion
    #endregion
}

/// <summary>
/// One ground collider's top edge; index is its position in the sorted array and seeds the search
/// in CalculateFallingPoints.
/// </summary>
[System.Serializable]
public class Platform
{
    public Collider2D collider;
    public Vector3 topLeft;
    public Vector3 topRight;
    public int index;
}
