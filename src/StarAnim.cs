/*
 * Swaps this Image's sprite to starOn when the component is enabled. Awake switches the component
 * off, so the swap waits until other code enables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAnim : MonoBehaviour
{
    // fields
    // Properties
    public Sprite starOn;

    //delegates
    //main class methods

    private void Awake()
    {
        GetComponent<StarAnim>().enabled = false;
    }

    private void OnEnable()
    {
        GetComponent<Image>().sprite = starOn;
    }

    private System.Collections.IEnumerator StarAnimation_Coroutine()
    {
        while (true)
        {
            yield return null;
        }
    }
}
