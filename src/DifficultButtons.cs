/*
 * Drives three difficulty buttons (1 normal, 2 hard, 3 insane), marking the chosen one with the
 * highlighted sprite and a bold font, and keeps that choice in difficult. Awake reads the stored
 * difficulty from GlobalPrefs. OnEnable subscribes to the EventManager lock and difficulty events,
 * and OnDisable unsubscribes, writes the choice back and saves. Until onLockedButtons delivers its
 * flags, h_locked and i_locked stay false, so every tier can be chosen. Tapping a locked tier
 * flashes it red, then opens the shop on its UnlockAll screen without changing the choice.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DifficultButtons : MonoBehaviour
{
    public Image normalButton;
    public Image hardButton;
    public Image insaneButton;
    public Image normalImage;
    public Image hardImage;
    public Image insaneImage;
    public Sprite highlitedSprite;
    /// <summary>
    /// This is captured from normalImage's starting sprite in Awake and is used as the unselected
    /// look for all three buttons.
    /// </summary>
    Sprite notSelected;
    public Text normalText;
    public Text hardText;
    public Text insaneText;
    public Font fontNormal;
    public Font fontBold;

    bool locked;
    Color redColor = Color.red;

    GlobalPrefs prefs;

    int difficult;

    bool h_locked;
    bool i_locked;

    UIPlayButtonSound playSound;

    void OnEnable()
    {
        EventManager.onLockedButtons += CheckIfLocked;
        EventManager.onDifficultChange += OnDifficultChange;
    }

    void OnDisable()
    {
        EventManager.onLockedButtons -= CheckIfLocked;
        EventManager.onDifficultChange -= OnDifficultChange;
        // prefs comes from Awake, which runs before OnEnable and OnDisable.
        prefs.GlobalDifficult = difficult;
        prefs.Save();
    }

    /// <summary>
    /// Lowers the stored difficulty to the highest unlocked tier. The hard check comes second, so
    /// it wins: stored 3 with only insane locked gives 2, and stored 3 with both tiers locked gives
    /// 1. Stored values of 1 or less, including 0, become 1.
    /// </summary>
    void CheckIfLocked(bool hardLocked, bool insaneLocked)
    {
        h_locked = hardLocked;
        i_locked = insaneLocked;
        difficult = prefs.GlobalDifficult;
        if (difficult > 1)
        {
            if (i_locked)
            {
                difficult = 2;
            }
            if (h_locked)
            {
                difficult = 1;
            }
        }
        else
            difficult = 1;
        
        ChangeSprite(difficult, highlitedSprite);
    }

    void Awake()
    {
        prefs = GlobalPrefs.Instance;
        notSelected = normalImage.sprite;
        difficult = prefs.GlobalDifficult; 
        playSound = GetComponent<UIPlayButtonSound>();

        ChangeSprite(difficult, highlitedSprite);
    }

    /// <summary>
    /// Counts unscaled time, so the flash still runs while Time.timeScale is 0. The tier shows red
    /// for 0.15 s while the current choice loses its highlight, then both are restored, and after
    /// another 0.075 s the shop opens.
    /// </summary>
    IEnumerator LockedColor_Coroutine(int number)
    {
        ChangeColor(number, redColor);
        ChangeSprite(difficult, notSelected);
        float time = 0;
        while (time < 0.15f)
        {
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        ChangeColor(number, Color.white);
        ChangeSprite(difficult, highlitedSprite);
        time = 0;
        while (time < 0.075f)
        {
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        EventManager.OnShopingMenu(true, ShowInAppScreen.Screen.UnlockAll);
        yield return null;
    }

    /// <summary>
    /// Resets all three buttons first, so at most one is highlighted, and a number outside 1 to 3
    /// leaves none highlighted. Every call plays sound 3, including the call from Awake.
    /// </summary>
    void ChangeSprite(int number, Sprite sprite)
    {
        normalImage.sprite = notSelected;
        hardImage.sprite = notSelected;
        insaneImage.sprite = notSelected;
        normalText.font = fontNormal;
        hardText.font = fontNormal;
        insaneText.font = fontNormal;

        if (playSound != null)
            playSound.PlaySound(3);


        switch (number)
        {
            case 1:
                normalImage.sprite = sprite;
                normalText.font = fontBold;
                break;
            case 2:
                hardImage.sprite = sprite;
                hardText.font = fontBold;
                break;
            case 3:
                insaneImage.sprite = sprite;
                insaneText.font = fontBold;
                break;
        }
    }

    /// <summary>
    /// Clears all three button backgrounds to transparent and tints only the chosen icon image. The
    /// flash later sets that icon back to white.
    /// </summary>
    void ChangeColor(int number, Color color)
    {
        normalButton.color = Color.clear;
        hardButton.color = Color.clear;
        insaneButton.color = Color.clear;
        normalText.font = fontNormal;
        hardText.font = fontNormal;
        insaneText.font = fontNormal;
        if (playSound != null)
            playSound.PlaySound(3);
        switch (number)
        {
            case 1:
                normalImage.color = color;
                break;
            case 2:
                hardImage.color = color;
                break;
            case 3:
                insaneImage.color = color;
                break;

        }
    }

    public void OnDifficultChange(int number)
    {
        difficult = number;
        ChangeSprite(number, highlitedSprite);
    }

    /// <summary>
    /// Only tier 2 checks h_locked and only tier 3 checks i_locked, so any other number is treated
    /// as unlocked.
    /// </summary>
    public void TryToChangeDifficult(int number)
    {
        switch (number)
        {
            case 2:
                SetColor(h_locked, number);
                break;
            case 3:
                SetColor(i_locked, number);
                break;
            default:
                SetColor(false, number);
                break;
        }
    }

    public void LoadScene()
    {
        EventManager.OnLoadScene();
    }

    /// <summary>
    /// This parameter hides the field of the same name. On the locked path, difficult is left
    /// unchanged.
    /// </summary>
    void SetColor(bool locked, int number)
    {
        if (locked)
            StartCoroutine(LockedColor_Coroutine(number));
        else
        {
            ChangeSprite(number, highlitedSprite);
            difficult = number;
        }
    }
}
