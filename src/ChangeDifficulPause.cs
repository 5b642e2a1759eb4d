/*
 * Shows the icon for the global difficulty (1 normal, 2 hard, 3 insane) on Awake, and leaves the
 * sprite unchanged for any other value. ChangeDifficult only stores a number, which is written
 * back to GlobalPrefs when this component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeDifficulPause : MonoBehaviour
{
    public Image icons;
    public Sprite normal;
    public Sprite hard;
    public Sprite insane;

    

    int diff;
    GlobalPrefs globalPrefs;

    void Awake()
    {
        globalPrefs = GlobalPrefs.Instance;
        diff = globalPrefs.GlobalDifficult;
        switch(diff)
        {
            case 1:
                icons.sprite = normal;
                break;
            case 2:
                icons.sprite = hard;
                break;
            case 3:
                icons.sprite = insane;
                break;
        }
    }

    void OnDisable()
    {
        globalPrefs.GlobalDifficult = diff;
    }

    public void ChangeDifficult(int number)
    {
       diff = number;
    }
}
