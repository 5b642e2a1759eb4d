/*
 * Mutes or unmutes the whole mixer through its exposed "masterVolume" parameter and keeps the
 * choice in GlobalPrefs. Awake reads the stored flag, Start applies it to the mixer and to the
 * image or text, and SetVolume flips it, reapplies both and saves at once. OnDestroy writes the
 * flag back and saves again.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioMasterMenu : MonoBehaviour {

    public AudioMixer mixer;

    [Header("Audio made by Image")]
    public Sprite audioOn;
    public Sprite audioOff;
    public Image audioImage;

    [Header("Audio made by Text")]
    public Text audioText;

    string textAudioOn = "Audio On";
    string textAudioOff = "Audio Off";

    /// <summary>
    /// Mirrors GlobalPrefs.AudioMaster; true sets the mixer to 0 dB and false to −80 dB.
    /// </summary>
    bool soundIsPlaying;
    GlobalPrefs prefs;

    void Awake()
    {
        // Read in Awake so the flag is ready before Start pushes it to the mixer.
        prefs = GlobalPrefs.Instance;
        soundIsPlaying = prefs.AudioMaster;

    }

	// Use this for initialization
	void Start () {

        if (soundIsPlaying)
        {
            mixer.SetFloat("masterVolume", 0);
        }
        else
        {
            mixer.SetFloat("masterVolume", -80);
        }

        ChangeImage(soundIsPlaying);
	}

    void OnDestroy()
    {
        prefs.AudioMaster = soundIsPlaying;
        prefs.Save();
    }

	public void SetVolume () {
        soundIsPlaying = !soundIsPlaying;

        if (soundIsPlaying)
        {
            mixer.SetFloat("masterVolume", 0);
        }
        else
        {
            mixer.SetFloat("masterVolume", -80);
        }

        ChangeImage(soundIsPlaying);

        prefs.AudioMaster = soundIsPlaying;
        prefs.Save();
    }

    /// <summary>
    /// Either display may be left unassigned; each is updated only when set, so a menu can use the
    /// image, the text or both.
    /// </summary>
    void ChangeImage(bool play)
    {
        if(audioImage != null)
        {
            if (play)
            {
                audioImage.sprite = audioOn;
            }
            else
            {
                audioImage.sprite = audioOff;
            }
        }

        if(audioText != null)
        {
            if (play)
            {
                audioText.text = textAudioOn;
            }
            else
            {
                audioText.text = textAudioOff;
            }
        }
    }
}
