/*
 * Flashes a new-record text when EventManager raises its new-record event. The renderer is shown,
 * then a coroutine fades the text's alpha from 1 toward 0 over two seconds and hides the renderer.
 */
using System.Collections;
using UnityEngine;

public class NewRecord_UI : MonoBehaviour
{
    // fields
    // Properties
    public MeshRenderer textRenderer;
    public TextMesh meshText;


    //delegates
    private void OnEnable()
    {
        EventManager.onNewRecord += ShowNewRecord;
    }

    private void OnDisable()
    {
        EventManager.onNewRecord -= ShowNewRecord;
    }

    //main class methods

    private void Start()
    {
        // Hidden until the first new-record event.
        textRenderer.enabled = false;
    }

    private void ShowNewRecord()
    {
        textRenderer.enabled = true;
        StartCoroutine(FadePercTextOut_Coroutine(2));
    }

    private IEnumerator FadePercTextOut_Coroutine(float time)
    {
        Color color = Color.white;
        while (true)
        {
            float lerpTime = time;

            while (lerpTime > 0)
            {
                lerpTime -= Time.deltaTime;
                // t falls from 1 toward 0, so with time 2 and 0.5 s frames alpha goes 0.75, 0.5,
                // 0.25, 0; the outer loop then starts the fade again.
                float t = lerpTime / time;
                color.a = Mathf.LerpUnclamped(0f, 1f, t);
                meshText.color = color;
                yield return null;
            }
            yield return null;
            textRenderer.enabled = false;
        }

    }
}
