/*
 * Starts Google Analytics tracking through the plugin's Android singleton as soon as the object
 * wakes.
 */
using UnityEngine;
using SA.Analytics.Google;//Import google analytics namespace
using SA.Common.Pattern;

public class AnalyticsTest : MonoBehaviour
{
    void Awake()
    {
        Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();//Initialize plugin
    }




}
