/*
 * Shows the saved coin count as sprites, one Image per slot in numPosGameObject. Start reads
 * GlobalPrefs.Coins, and ChangeCoinsNumber splits it into digits, drops leading zeros and
 * left-aligns the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayCoinsNum : MonoBehaviour
{

    public GameObject[] numPosGameObject;
    /// <summary>
    /// Entries 0 to 9 are picked by digit value and entry 10 fills unused slots, so at least 11 are
    /// needed.
    /// </summary>
    public Sprite[] num;
    private Image[] numPos;

    private int coinsNumber;
    int[] number;
    int[] test;


    private void OnEnable()
    {

    }

    private void Awake()
    {
        numPos = new Image[numPosGameObject.Length];
        number = new int[numPosGameObject.Length];
        for (int i = 0; i < numPosGameObject.Length; i++)
        {
            numPos[i] = numPosGameObject[i].GetComponent<Image>();
        }
    }

    private void OnDisable()
    {

    }

    // Use this for initialization
    void Start()
    {
        GlobalPrefs prefs = GlobalPrefs.Instance;
        coinsNumber = prefs.Coins;
        ChangeCoinsNumber();
    }

    void IncreaseCoinsNum()
    {
        coinsNumber++;
        ChangeCoinsNumber();
    }

    void ChangeCoinsNumber()
    {
        number = ConvertNumber(coinsNumber);
        int start = 0;
        // Stops one short of the end so that 0 still shows one digit. With three slots, 42 gives
        // [0,4,2] and start 1, so the slots get 4, 2 and entry 10.
        for (int i = 0; i < number.Length - 1; i++)
        {
            if (number[i] != 0)
            {
                break;
            }
            start++;
        }
        for (int i = 0; i < number.Length; i++)
        {
            if (start < number.Length)
            {
                numPos[i].sprite = num[number[start]];
            }
            else
            {
                numPos[i].sprite = num[10];
            }
            start++;
        }
    }

    void DisplayCoinsNumber()
    {

    }

    int[] ConvertNumber(int value)
    {
        // Overwrites the number array in place, lowest digit last; extra high digits are dropped,
        // so 1234 in three slots gives [2,3,4].
        for (int i = number.Length - 1; i >= 0; i--)
        {
            number[i] = value % 10;
            value /= 10;
        }
        return number;
    }
}
