/*
 * Counts down real time until the next video advert may play and exposes the result as
 * readyToPlayAd, which other scripts read. The first delay is 30.6 s on a tutorial run and 60 s
 * otherwise. An onResetAdvertTimer event restarts the countdown at 90 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdvertTimer : MonoBehaviour
{
    private float timer;

    public enum ReadyToPlayAd
    {
        NotReady,
        Ready
    };

    public ReadyToPlayAd readyToPlayAd;
    private int buildIndex;
    private bool stateIsSet;
    private bool firstAppStart;

    public float timeToFirstAdAtFirstApStart = 30.6f;
    public float timeToFirstAd =60;
    public float timeToOtherAds = 90;

    void OnEnable()
    {
        EventManager.onResetAdvertTimer += ResetTimer;
    }

    void OnDisable()
    {
        EventManager.onResetAdvertTimer -= ResetTimer;
    }


    void Awake()
    {
        firstAppStart = GlobalPrefs.Instance.PlayTutorial;

        if (firstAppStart)
        {
            timer = timeToFirstAdAtFirstApStart;
        }
        else
        {
            timer = timeToFirstAd;

        }
        readyToPlayAd = ReadyToPlayAd.NotReady;

    }

    void Update()
    {
        if (readyToPlayAd != ReadyToPlayAd.Ready)
        {
            // Once the remaining time drops below Mathf.Epsilon the state turns Ready and stays
            // so, with the countdown stopped, until ResetTimer runs.
            if (timer >= Mathf.Epsilon)
            {
                timer -= Time.unscaledDeltaTime;
                if (readyToPlayAd == ReadyToPlayAd.Ready)
                {
                    readyToPlayAd = ReadyToPlayAd.NotReady;
                }
            }
            else
            {
                readyToPlayAd = ReadyToPlayAd.Ready;

            }
        }
    }

    public void ResetTimer()
    {
        timer = timeToOtherAds;
        readyToPlayAd = ReadyToPlayAd.NotReady;

    }
}
