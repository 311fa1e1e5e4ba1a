// Stands in for Unity Ads 3.x (UnityEngine.Advertisements): never ready and failing unless the host calls SetReady/SetResult.
// Show when not ready does nothing; when ready it counts the show and hands the result to ShowOptions.resultCallback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool ready;
        static ShowResult result = ShowResult.Failed;

        public static int showCount { get; private set; } // host: ads shown so far
        public static bool IsReady() => ready;
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Show(null, null);
        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!ready) return;
            showCount++;
            showOptions?.resultCallback?.Invoke(result);
        }

        // Host
        public static void SetReady(bool isReady) { ready = isReady; }
        public static void SetResult(ShowResult showResult) { result = showResult; }
        internal static void Reset() { ready = false; result = ShowResult.Failed; showCount = 0; }
    }
}
