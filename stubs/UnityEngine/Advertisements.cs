// Stand-in for the Unity Ads service: no ad network here. Showing an ad writes a log line and
// reports its result at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        /// <summary>What a shown ad reports: Finished, unless a test sets another result.</summary>
        public static ShowResult testResult = ShowResult.Finished;

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady() => initialized;

        public static bool IsReady(string placementId) => initialized;

        public static void Show() => Show(null, null);

        public static void Show(string placementId, ShowOptions options)
        {
            isShowing = true;
            Debug.Log("ad shown: " + (placementId ?? "default placement"));
            isShowing = false;
            options?.resultCallback?.Invoke(testResult);
        }
    }
}
