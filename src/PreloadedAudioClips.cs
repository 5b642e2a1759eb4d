using UnityEngine;
using UnityEngine.Audio;

public class PreloadedAudioClips : MonoBehaviour {

    //all others audioClips, which will use on this scene
    public AudioClip[] preloadedAudioClips;
}
