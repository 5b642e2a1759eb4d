/*
 * A death effect that plays one randomly chosen animation at the player's position. Awake replaces
 * each prefab reference with an instance, caches each instance's IAnimated and records each
 * instance's starting position. The instances are destroyed with this component.
 */
using UnityEngine;

public class PlayRandomAnimation : MonoBehaviour, IDeath {

    public GameObject[] animatedObjects;
    public IAnimated[] animations;
    Vector3[] animationsPositions;

    int index;

    void Awake ()
    {
        Init();

        animationsPositions = new Vector3[animatedObjects.Length];
        for (int i = 0; i < animatedObjects.Length; i++)
        {
            animationsPositions[i] = animatedObjects[i].transform.position;
        }
    }

    public void PlayAnimation ()
    {
        PlayRandomAnimFromArray(animations);
	}

    void PlayRandomAnimFromArray (IAnimated[] animated)
    {
        // Random.Range with integers excludes the upper bound, so the index runs from 0 to Length
        // minus 1; this needs at least one animation to index.
        index = Random.Range(0, animated.Length);
        animatedObjects[index].transform.position = PlayerInfo.position;
        animated[index].PlayAnimation();
    }

    void Init ()
    {
        for (int i = 0; i < animatedObjects.Length; i++)
        {
            animatedObjects[i] = Instantiate(animatedObjects[i]);
        }

        animations = new IAnimated[animatedObjects.Length];
        for (int i = 0; i < animatedObjects.Length; i++)
        {
            animations[i] = animatedObjects[i].GetComponent<IAnimated>();
        }
    }

    void OnDestroy()
    {
        foreach (var item in animatedObjects)
        {
            if (item != null)
            {
                Destroy(item);
            }
        }
    }
}
