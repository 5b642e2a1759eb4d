// Stand-in for the legacy Unity Ads API (UnityEngine.Advertisements: Advertisement, ShowOptions,
// ShowResult). A video is always at hand; Show plays it at once, counts it and hands Result
// (Finished unless a test sets another) to the options' resultCallback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static int Shown { get; private set; }
        public static ShowResult Result { get; set; } = ShowResult.Finished;

        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown++;
            Debug.Log("[UnityAds] video shown, placement " + (placementId ?? "default"));
            showOptions?.resultCallback?.Invoke(Result);
        }
    }
}
