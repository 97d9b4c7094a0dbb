// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here: there
// is no ad network, so an ad shown counts as watched to the end, and the banner only prints.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("광고 표시: " + placementId);
            showOptions.resultCallback(ShowResult.Finished);
        }

        public static class Banner
        {
            public static bool shown;
            public static void Show(string placementId) { shown = true; Debug.Log("배너 광고 표시: " + placementId); }
            public static void Hide() { shown = false; Debug.Log("배너 광고 숨김"); }
        }
    }
}
