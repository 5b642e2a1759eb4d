/*
 * Collects every AnimationObjectsScript under this object in Awake and starts them all at once,
 * optionally after moving to a given position. IncreaseIndex and DecreaseIndex step currentIndex
 * and return a wrapped index.
 */
using UnityEngine;

public class PlayBloodObjectsParticles : MonoBehaviour, IAnimated
{
    public int currenAnimationNumber;
    private AnimationObjectsScript[] allBloods;
    private int currentIndex;

    private void Awake()
    {
        allBloods = GetComponentsInChildren<AnimationObjectsScript>();
    }

    public void PlayAnimation()
    {
        for (int i = 0; i < allBloods.Length; i++)
        {
            // Children already playing ignore the call through their own running flag.
            allBloods[i].PlayAnimation();
        }
    }

    public void PlayAnimation(Vector3 position)
    {
        transform.position = position;
        for (int i = 0; i < allBloods.Length; i++)
        {
            allBloods[i].PlayAnimation();
        }
    }

    private int IncreaseIndex()
    {
        // The old value is compared with the last index. With 3 entries, currentIndex 1 returns 2;
        // currentIndex 2 returns 0, while currentIndex still becomes 3.
        int index = currentIndex++;
        if (index >= allBloods.Length - 1)
        {
            index = 0;
        }
        else
        {
            index = currentIndex;
        }

        return index;
    }

    private int DecreaseIndex()
    {
        // With currentIndex 0 this returns the last index, and currentIndex becomes -1.
        int index = currentIndex--;
        if (index <= 0)
        {
            index = allBloods.Length - 1;
        }
        else
        {
            index = currentIndex;
        }

        return index;
    }
}
