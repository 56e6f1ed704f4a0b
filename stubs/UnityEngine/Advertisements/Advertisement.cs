// Stand-in for the Unity Ads service (UnityEngine.Advertisements; no ad network here):
// the ad is always ready and reports the result held in Advertisement.Result.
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
        // What a shown ad reports; tests may set another.
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(Result);
            }
        }
    }
}
