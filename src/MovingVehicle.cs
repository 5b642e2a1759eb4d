/*
 * Runs a vehicle that the player can ride. In Awake it registers with the tagged
 * VisibleObjectsManager. The first visibility report starts the ride coroutine, and the flag
 * blocks any later start. The coroutine waits for the player to pass startPoint, then moves the
 * vehicle until it reaches endPoint. Along the way it raises OnPlayerIsOnVehicle(true) when the
 * player enters the vehicle box and false when the player leaves or the ride ends.
 */
using UnityEngine;
using System.Collections;

public class MovingVehicle : MonoBehaviour, IVisualizable {

    public Transform vehicle;
    public Transform startPoint;
    public Transform endPoint;
    public Transform lefToptVehiclePoint;
    public Transform rightBottomVehiclePoint;
    private Vector2 startPosition;

    public Vector2 TransformPosition
    {
        // Returns the start position captured in Awake, not where the vehicle is now.
        get { return startPosition; }
    }

    private bool coroutineIsRunning;

    public void ObjectIsVisible()
    {
        if (!coroutineIsRunning)
        {
            StartCoroutine(MoveVehicle_Coroutine());
            coroutineIsRunning = true;
        }
    }

    public void ObjectIsInvisilbe()
    {
        
    }

    void Awake()
    {
        startPosition = transform.position;
        AddToTheVisibleList();
    }

    public void AddToTheVisibleList()
    {
        GameObject man = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager scr = man.GetComponent<VisibleObjectsManager>();
        scr.Add(this);
    }

    private IEnumerator MoveVehicle_Coroutine()
    {
        bool animIsRunning = true;
        // The player's speed is read once, so later speed changes don't affect this ride.
        float speed = PlayerMove.speed;
        while (PlayerInfo.position.x < startPoint.position.x)
        {
            yield return null;
        }
        while (vehicle.position.x < endPoint.position.x)
        {
            // Translate defaults to Space.Self, so the vehicle moves along its own x axis, while
            // the loop tests world x.
            vehicle.Translate(speed * Time.deltaTime,0,0);
            // The player is on board when y − 0.5 lies between the bottom corner and the top
            // corner + 0.5, and x lies between the corners; for example, with a bottom of 1 and a
            // top of 2, y must be in (1.5, 3).
            if (PlayerInfo.position.y - 0.5f > rightBottomVehiclePoint.position.y)
            {
                if (PlayerInfo.position.y - 0.5f < lefToptVehiclePoint.position.y + 0.5f)
                {
                    if (PlayerInfo.position.x > lefToptVehiclePoint.position.x)
                    {
                        if (PlayerInfo.position.x < rightBottomVehiclePoint.position.x)
                        {
                            // animIsRunning is true while the player is off board, so each change
                            // raises the event only once.
                            if (animIsRunning)
                            {
                                animIsRunning = false;
                                EventManager.OnPlayerIsOnVehicle(true);
                            }
                            yield return null;
                            continue;
                        }
                    }
                }
                
            }
            if (!animIsRunning)
            {
                animIsRunning = true;
                EventManager.OnPlayerIsOnVehicle(false);
            }
            yield return null;
        }
        // Ensures a rider gets the false event even if the vehicle arrives with them still on it.
        if (!animIsRunning)
        {
            animIsRunning = true;
            EventManager.OnPlayerIsOnVehicle(false);
        }
        Vector3 pos = vehicle.position;
        pos.x = endPoint.position.x;
        vehicle.position = pos;
    }
}
