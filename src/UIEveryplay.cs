/*
 * Toggles the saved replay-recording setting in GlobalPrefs and mirrors it on an optional label
 * and image. Awake reads the prefs and shows the stored value, so SetButton, TurnOn and TurnOff
 * must run after Awake. SetButton flips whatever value is stored, and turning off also stops a
 * recording that is already running.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEveryplay : MonoBehaviour, ISwitchable {

    public Image switchaAbleImage;
    public Text switchableText;

    private GlobalPrefs prefs;
    private string textOn = "Record replays On";
    private string textOff = "Record replays Off";

    public void SetButton()
    {
        if (prefs.RecOn)
        {
            TurnOff();
        }
        else
        {
            TurnOn();
        }
    }

    public void TurnOn()
    {
        prefs.RecOn = true;
        prefs.Save();
        SwitchText (true);
        SwitchImage (true);
    }

    public void TurnOff()
    {
        prefs.RecOn = false;
        prefs.Save();
        SwitchText (false);
        SwitchImage (false);
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
    }

    private void Awake ()
    {
        prefs = GlobalPrefs.Instance;

		SwitchText (prefs.RecOn);
        SwitchImage (prefs.RecOn);
	}

    private void SwitchText (bool condition)
    {
        // Either the label or the image may be left unassigned; its update is then skipped.
        if (switchableText == null)
        {
            return;
        }

        if (condition)
        {
            switchableText.text = textOn;
        }
        else
        {
            switchableText.text = textOff;
        }
    }

    private void SwitchImage (bool condition)
    {
        if (switchaAbleImage == null)
        {
            return;
        }

        if (condition)
        {
            switchaAbleImage.color = Color.white;
        }
        else
        {
            // When off, the image stays white at one-third alpha; the Vector4 converts to a Color.
            switchaAbleImage.color = new Vector4 (1f, 1f, 1f, 0.33f);
        }
    }
}
