/*
 * A death effect that plays an instantiated animation delay seconds after PlayAnimation. Awake
 * makes the copy and caches its IAnimated, and PlayWithDelay places the copy before playing it.
 */
using UnityEngine;

public class PlayOneAnimation : MonoBehaviour, IDeath {

    public GameObject animatedObject;

    IAnimated animated;

    public float delay;

    public bool notFallowPlayer;

    [Header("Follow this Objset")]
    public Transform leadObject;

    void Awake ()
    {
        animatedObject = Instantiate(animatedObject);

        animated = animatedObject.GetComponent<IAnimated>();
	}

	public void PlayAnimation ()
    {
        Invoke("PlayWithDelay", delay);
	}

    void PlayWithDelay ()
    {

        animatedObject.transform.position = transform.position;
        // By default the copy is parented here so it follows this object. With notFallowPlayer it
        // stays unparented at the player's position. When leadObject is set, it then overrides x
        // and y but keeps z.
        if (!notFallowPlayer)
        {
            animatedObject.transform.parent = transform;
        }
        else
        {
            animatedObject.transform.position = PlayerInfo.position;
        }

        if (leadObject != null)
        {
            Vector3 position = animatedObject.transform.position;
            position.x = leadObject.position.x;
            position.y = leadObject.position.y;

            animatedObject.transform.position = position;
        }

        animated.PlayAnimation();
    }

    void OnDestroy ()
    {
        if (animatedObject != null)
        {
            Destroy(animatedObject);
        }
    }
}
