// Stand-in for the legacy AdColony Unity plugin (static AdColony API). Configure makes the named
// zones available; ShowVideoAd on an available zone raises OnVideoStarted and then
// OnVideoFinished(true). On a zone that is not configured it raises OnVideoFinished(false) alone.
using System.Collections.Generic;
using UnityEngine;

public class AdColony : MonoBehaviour
{
    public delegate void VideoStartedDelegate();
    public delegate void VideoFinishedDelegate(bool ad_shown);

    public static VideoStartedDelegate OnVideoStarted;
    public static VideoFinishedDelegate OnVideoFinished;

    static readonly HashSet<string> zones = new HashSet<string>();

    public static void Configure(string app_version, string app_id, params string[] zone_ids)
    {
        zones.UnionWith(zone_ids);
        Debug.Log("[AdColony] configured " + app_id + " (" + app_version + ") zones " + string.Join(", ", zone_ids));
    }

    public static bool IsVideoAvailable(string zone_id) => zones.Contains(zone_id);

    public static bool ShowVideoAd(string zone_id)
    {
        if (!IsVideoAvailable(zone_id))
        {
            Debug.Log("[AdColony] no video in zone " + zone_id);
            OnVideoFinished?.Invoke(false);
            return false;
        }
        Debug.Log("[AdColony] video shown in zone " + zone_id);
        OnVideoStarted?.Invoke();
        OnVideoFinished?.Invoke(true);
        return true;
    }
}
