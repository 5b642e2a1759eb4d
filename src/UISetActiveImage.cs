/*
 * IAnimatedUI step that toggles an image after delay. With setInactive the image starts visible
 * and is hidden; without it the image starts hidden and is shown. animationTime is only exposed
 * through AnimationTime and is not used for timing here.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISetActiveImage : MonoBehaviour, IAnimatedUI {
    public float animationTime;
    public float delay;
    public bool setInactive;
    public Image image;

    public float AnimationTime {
        get { return animationTime; }
        set { animationTime = value; }
    }

    void Awake() {
        if (image == null) {
            image = GetComponent<Image>();
        }

        if (setInactive) {
            image.enabled = true;
        }
        else {
            image.enabled = false;
        }
    }

    public void PlayAnimation(bool reverse) {
        // reverse is ignored; Invoke finds SetImageActive by name.
        Invoke("SetImageActive", delay);
    }

    private void SetImageActive() {
        if (setInactive) {
            image.enabled = false;
        }
        else {
            image.enabled = true;
        }
    }
}
