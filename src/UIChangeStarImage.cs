/*
 * Lights this star when WinManager.stars reaches starNumber, and switches the sibling
 * UIMoveFromSide's sound to starNumaberON. For example, 2 stars lights stars numbered 1 and 2 but
 * not star 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeStarImage : MonoBehaviour, IChangeUI {

    public int starNumber;
    public Sprite starOn;
    public int starNumaberON;
    Image image;

    UIMoveFromSide _UIAnimation;

    void Awake()
    {
        image = GetComponent<Image>();
        _UIAnimation = GetComponent<UIMoveFromSide>();
    }

    public void ChangeUI()
    {
        if(WinManager.stars >= starNumber)
        {
            image.sprite = starOn;
            _UIAnimation.soundNumber = starNumaberON;
        }
    }

}
