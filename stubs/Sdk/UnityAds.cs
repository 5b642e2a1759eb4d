// Stand-in for the legacy Unity Ads API (UnityEngine.Advertisements: Advertisement, ShowOptions,
// ShowResult). A video is always at hand; Show plays it through at once, counts it and hands
// ShowResult.Finished to the options' resultCallback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static int Shown { get; private set; }

        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown++;
            Debug.Log("[UnityAds] video shown, placement " + (placementId ?? "default"));
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
