/*
 * Restores the world position of scrollObject's transform from the "rectx" and "recty" preferences
 * on Awake, falling back to its current position. It stores the position again when this component
 * is disabled.
 */
using UnityEngine;

public class SaveScrollPosition : MonoBehaviour
{
    // fields
    // Properties
    public GameObject scrollObject;
    private RectTransform rectTransform;

    //delegates
    private void Awake()
    {
        rectTransform = scrollObject.GetComponent<RectTransform>();

        // nastaveni odkud
        Vector3 pos = rectTransform.transform.position;
        pos.x = PlayerPrefs.GetFloat("rectx", pos.x);
        pos.y = PlayerPrefs.GetFloat("recty", pos.y);
        rectTransform.transform.position = pos;
    }

    //main class methods
    // nastaveni kam
    private void OnDisable()
    {
        // Only SetFloat is called; no PlayerPrefs.Save follows.
        PlayerPrefs.SetFloat("rectx", rectTransform.transform.position.x);
        PlayerPrefs.SetFloat("recty", rectTransform.transform.position.y);
    }
}
