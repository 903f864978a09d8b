// Stand-in for the Unity Ads SDK, not the SDK: prints the placement and reports the ad as watched
// to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad " + placementId + " shown");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
