/*
 * Makes an image flicker endlessly by easing a black color's alpha between fromValue and toValue.
 * Each leg lasts a random duration drawn between time.x and time.y.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FlickeringBackgroundUi : MonoBehaviour {
    public Vector2 time;
    public float fromValue;
    public float toValue;
    public Image flickeringImange;

    // Use this for initialization
    void Start () {
        StartCoroutine(Fade(time, fromValue, toValue));
    }
	
    private IEnumerator Fade(Vector2 time, float fromValue, float toValue) {
        bool repeat = false;
        Color color = Color.black;

        while (true) {
            float lerpTime = 0;
            // A new duration is drawn for every leg, so the flicker rhythm keeps varying.
            float newTime = Random.Range(time.x, time.y);
            while (lerpTime < newTime) {
                lerpTime += Time.deltaTime;
                float perc = lerpTime / newTime;

                if (!repeat) {
                    color.a = Mathf.Lerp(fromValue, toValue, perc);
                }
                else {
                    color.a = Mathf.Lerp(toValue, fromValue, perc);
                }
                flickeringImange.color = color;
                yield return null;
            }

            // Flips direction so that the next leg returns to the other alpha value.
            repeat = !repeat;
            yield return null;
        }

    }
}
