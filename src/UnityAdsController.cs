/*
 * Shows the rewarded video placement when it is ready and routes the result to handler. When it is
 * not ready, nothing is shown and handler is never called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour
{
    public void ShowAd(System.Action<ShowResult> handler)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = handler
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }
}
