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
        Vector2 pos;
        pos.x = PlayerPrefs.GetFloat("rectx");
        pos.y = PlayerPrefs.GetFloat("recty");
        rectTransform.transform.position = pos;
    }

    //main class methods
    // nastaveni kam
    private void OnDisable()
    {
        PlayerPrefs.SetFloat("rectx", rectTransform.transform.position.x);
        PlayerPrefs.SetFloat("recty", rectTransform.transform.position.y);
    }
}
