/*
 * Counts the objects tagged MenuSounds at Awake and after each level load, and writes that count
 * to the example status bar text.
 */
using UnityEngine;

public class DEBUG_01 : MonoBehaviour {

    GameObject[] menuSoundObjects;
    void Awake () {
        menuSoundObjects = GameObject.FindGameObjectsWithTag("MenuSounds");
    }
    void OnLevelWasLoaded()
    {
        menuSoundObjects = GameObject.FindGameObjectsWithTag("MenuSounds");
        UM_ExampleStatusBar.text = string.Format ("{0}", menuSoundObjects.Length);
    }
}
