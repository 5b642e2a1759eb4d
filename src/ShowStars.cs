/*
 * Reveals up to three star images in order as EventManager reports star pickups. All stars start
 * hidden and each pickup enables the next. The third pickup unsubscribes, so later pickup events
 * are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowStars : MonoBehaviour
{
    // fields
    // Properties
    public Image star1;
    public Image star2;
    public Image star3;

    private byte count;
    //delegates
    private void OnEnable()
    {
        EventManager.onPickUpStar += ShowStar;
    }

    private void OnDisable()
    {
        EventManager.onPickUpStar -= ShowStar;
    }


    private void Awake()
    {
        star1.enabled = false;
        star2.enabled = false;
        star3.enabled = false;
    }

    //main class methods
    private void ShowStar(Vector3 pos)
    {
        // count 0, 1 and 2 pick star1, star2 and star3.
        switch (count)
        {
            case 0:
                star1.enabled = true;
                break;
            case 1:
                star2.enabled = true;
                break;
            default:
                star3.enabled = true;
                // Unsubscribes from inside the handler, so count stops at 3.
                EventManager.onPickUpStar -= ShowStar;
                break;
        }
        count++;
    }
}
