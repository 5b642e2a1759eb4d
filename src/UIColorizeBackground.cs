/*
 * Implements IChangeUI by picking green, orange or red for difficulty 1, 2 or 3, and black for any
 * other value. After delay seconds it asks UIColor to change image to that color over
 * animationTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIColorizeBackground : MonoBehaviour, IChangeUI
{
    public UIColor uIColor;
    public float delay;
    public Image image;

    public float animationTime = 1f;

    Color color;
    int number;

	void Animation()
    {
        uIColor.ChangeColor(image, animationTime, color);
    }

    public void ChangeUI()
    {
        switch (WinManager.difficulty)
        {
            case 1:
                color = new Color32(167,231,0,255);
                break;
            case 2:
                color = new Color32(208,158,0,255);
                break;
            case 3:
                color = new Color32(231, 0, 0, 255);
                break;
            default:
                color = Color.black;
                break;
        }

        // Invoke calls the method by its name string, so renaming Animation stops the call from
        // happening. The delay counts in scaled time.
        Invoke("Animation", delay);
    }
}
