using UnityEngine;

public class DEBUG_01 : MonoBehaviour {

    GameObject[] myGameObejct;
    void Awake () {
        myGameObejct = GameObject.FindGameObjectsWithTag("MenuSounds");
    }
    void OnLevelWasLoaded()
    {
        myGameObejct = GameObject.FindGameObjectsWithTag("MenuSounds");
        UM_ExampleStatusBar.text = string.Format ("{0}", myGameObejct.Length);
    }
}
