using UnityEngine;

public class Optimalization : MonoBehaviour {

    public int frameRate = 64;


    void Awake()
    {
        //Debug option
        QualitySettings.vSyncCount = 0;  // VSync must be disabled
        Application.targetFrameRate = frameRate;
    }

    private void OnDestroy()
    {
    }
}
