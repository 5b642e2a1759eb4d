/*
 * Implements IChangeUI by setting this object's Image sprite from WinManager.difficulty: 1 normal,
 * 2 hard, 3 insane, and any other value normal. The Image is cached in Awake, so ChangeUI must not
 * run before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeImage : MonoBehaviour , IChangeUI {

    public Sprite _normal;
    public Sprite _hard; 
    public Sprite _insane;

    Image image;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    public void ChangeUI()
    {
        switch (WinManager.difficulty)
        {
            case 1:
                image.sprite = _normal;
                break;
            case 2:
                image.sprite = _hard;
                break;
            case 3:
                image.sprite = _insane;
                break;
            default:
                image.sprite = _normal;
                break;
        }
    }
}
