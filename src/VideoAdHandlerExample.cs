/*
 * A static form of the rewarded-video wrapper: it needs no instance or Awake, and all its state
 * lives in static callback fields. The three-argument show stores the callbacks and fails at once
 * when no video is loaded. Otherwise it subscribes to the reward and close events before showing.
 * A reward runs the completion callback and clears all three. Closing only removes the
 * subscriptions and, unlike VideoAdHandler, does not request another video.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class VideoAdHandlerExample : MonoBehaviour
{

    private static Action callBack;
    private static Action failedCallback;

    private static Action startCallback;

    /// <summary>
    /// Availability is checked here and again in the overload it calls. When nothing is loaded, a
    /// load is requested and cb is dropped.
    /// </summary>
    public static void ShowRewardVideo(Action cb)
    {
        if (IsRewardedVideoAvailable() == true)
        {
            ShowRewardVideo(cb, null);
        }
        else
        {
            ChiefMediationHandler.Instance.RequestRewardBasedVideo();
        }
    }

    /// <summary>
    /// With no video loaded the show fails at once and onFail is called; the one-argument overload
    /// requests a load instead.
    /// </summary>
    public static void ShowRewardVideo(Action onComplete, Action onFail, Action onStart = null)
    {
        // Stored before the check so that OnVideoFailed can run onFail straight away.
        callBack = onComplete;
        failedCallback = onFail;
        if (IsRewardedVideoAvailable() == false)
        {
            OnVideoFailed(null);
            return;
        }
        ChiefMediationHandler.Instance.rewardBasedVideo.OnAdRewarded += OnVideoCompleted;
        ChiefMediationHandler.Instance.rewardBasedVideo.OnAdClosed += OnVideoClosed;


        ChiefMediationHandler.Instance.ShowRewardBasedVideo();

        if (onStart != null)
        {
            startCallback = onStart;
        }
    }

    static void OnVideoClosed(object sender, EventArgs args)
    {
        ChiefMediationHandler.Instance.rewardBasedVideo.OnAdRewarded -= OnVideoCompleted;
        ChiefMediationHandler.Instance.rewardBasedVideo.OnAdClosed -= OnVideoClosed;

        print("VideAdhandler: -OnVideoCompleted");
    }

    static void OnStartCallback(string value)
    {
        if (startCallback != null)
        {
            startCallback();
        }
        startCallback = null;
    }

    static void OnVideoCompleted(object sender, Reward args)
    {
        if (callBack != null)
        {
            callBack();
        }
        callBack = null;
        failedCallback = null;
        startCallback = null;
    }

    /// <summary>
    /// Clearing all three after a failure keeps an old completion callback from running on a later
    /// reward.
    /// </summary>
    static void OnVideoFailed(string name)
    {
        if (failedCallback != null)
        {
            failedCallback();
        }
        callBack = null;
        failedCallback = null;
        startCallback = null;
    }

    /*
    * Use this function to determine if VideoAd is available
    */
    public static bool IsRewardedVideoAvailable()
    {
        bool adsStatus = false;
        if (ChiefMediationHandler.Instance != null)
        {
            adsStatus = ChiefMediationHandler.Instance.rewardBasedVideo.IsLoaded();
        }
  
        return (adsStatus);
    }
}
