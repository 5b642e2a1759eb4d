using UnityEngine;

[RequireComponent (typeof (SoundPlayerSimple))]
public class Set3DSounds : MonoBehaviour , IVisualizable
{
    [Range (0f, 1f)]
    public float maxVolume = 1f;
    public bool setRandomPitch = true;
    
    float minVolume;
	AudioSource audioSource;
    bool soundIsPlaying = false;
    SoundPlayerSimple soundPlayer;


    public Vector2 TransformPosition
    {
        get
        {
            return transform.position;
        }
    }

    /// <summary>
    /// Invisible object changes state to Visible after time
    /// Calls every frame if  the object is visible
    /// </summary>
	public void ObjectIsVisible()
	{
        if(!soundIsPlaying)
        {
            soundPlayer.PlaySoundLooped();
            soundIsPlaying = true;
        }
        // Update volume
        // Count time to the next visible object
        float timeToVisible = PlayerInfo.position.x - transform.position.x;
        timeToVisible = Mathf.Abs(timeToVisible);
        // Visibility portion
        float percentage = 0;
        if (PlayerInfo.position.x < transform.position.x)
        {
             percentage = Mathf.InverseLerp (VisibleObjectsManager.visibleValue, 0, timeToVisible);
        }
        else
        {
            percentage = Mathf.InverseLerp(VisibleObjectsManager.invisibleValue, 0, timeToVisible);
        }

        audioSource.volume = (maxVolume - minVolume) * percentage;

    }
    /// <summary>
    /// Visible object changes state to Invisibel after cetrain time
    /// </summary>
	public void ObjectIsInvisilbe()
	{
        if(soundIsPlaying)
        {
            soundPlayer.StopSound();
            soundIsPlaying = false;
        }
        enabled = false;
    }

    /// <summary>
    /// Adds object to the list with visible objects
    /// </summary>
    public void AddToTheVisibleList()
    {
        GameObject go = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager visibleManager = go.GetComponent<VisibleObjectsManager>();
        visibleManager.Add(this);
    }
    void Awake ()
    {
        soundPlayer = GetComponent<SoundPlayerSimple>();
        audioSource = GetComponent<AudioSource>();
        if (minVolume > maxVolume)
        {
            minVolume = maxVolume; 
        }
        audioSource.volume = minVolume;
        if(setRandomPitch)
        {
            audioSource.pitch = Random.Range(0.85f, 1.15f);
        }
        AddToTheVisibleList();
    }
}
