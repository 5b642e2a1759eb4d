/*
 * Public so that a UI event can pass an int sound number on to EventManager.OnPlayMenuSound.
 */
using UnityEngine;

public class UIPlayButtonSound : MonoBehaviour {

    public void PlaySound (int soundNumber)
    {
        EventManager.OnPlayMenuSound(soundNumber);
    }
}
