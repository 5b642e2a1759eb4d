/*
 * Resets saved progress only while the button is held: pointer down starts a one-second wait, and
 * releasing or leaving the button stops it first. After the wait it writes default values to the
 * global prefs, resets the locked levels and saves both. It then clears all PlayerPrefs and swaps
 * which text is shown.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System.Collections;

public class StopResetingGame : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler {

    public GameObject restTextObject;
    public GameObject restTextObject2;

    private void Awake()
    {
        restTextObject.SetActive(true);
        restTextObject2.SetActive(false);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StopAllCoroutines();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        StopAllCoroutines();
    }

    IEnumerator ResetGame_Coroutine()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the reset never fires.
        yield return new WaitForSeconds(1);
        ResetGame();
        // Runs after both saves and removes every PlayerPrefs key the app holds.
        PlayerPrefs.DeleteAll();
        restTextObject.SetActive(false);
        restTextObject2.SetActive(true);
        yield break;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartCoroutine(ResetGame_Coroutine());
    }


    private void ResetGame()
    {
        LockedLevels locked = LockedLevels.Instance;
        
        GlobalPrefs gPrefs = GlobalPrefs.Instance;
        gPrefs.Attempt = 0;
        gPrefs.Coins = 0;
        gPrefs.Deaths = 0;
        gPrefs.GameTime = 0f;
        gPrefs.Jumps = 0;
        gPrefs.LevelCompleted = 0;
        gPrefs.PlayTutorial = true;
        gPrefs.TotalDistance = 0f;
        gPrefs.Uroven = "Reseted";
        gPrefs.HardDone = 0;
        gPrefs.NormalDone = 0;
        gPrefs.Bonus = "Reseted";

        locked.ResetLevels();

        locked.Save();
        gPrefs.Save();
    }

}
