/*
 * Shows rewarded videos through ChiefMediationHandler's rewardBasedVideo and runs caller code when
 * the reward is granted. One instance, kept across scene loads, stores the pending callbacks in
 * static fields, so only the latest request's callbacks are held. Before each show it subscribes
 * to the reward and close events, and closing removes both subscriptions and asks for the next
 * video to load. When no video is loaded, both show overloads only request one and call nothing
 * back.
 */
using UnityEngine;
using System;

public class VideoAdHandler : MonoBehaviour
{

    public static VideoAdHandler Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// cb is not kept when no video is ready, so it never runs for this call.
    /// </summary>
    public void ShowRewardVideo(Action cb)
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

    private static Action callBack;
    private static Action failedCallback;

    private static Action startCallback;

    /// <summary>
    /// When nothing is loaded, onFail is not called here; only a load request is made.
    /// </summary>
    public void ShowRewardVideo(Action onComplete, Action onFail, Action onStart = null)
    {
        if (IsRewardedVideoAvailable() == true)
        {
            callBack = onComplete;
            failedCallback = onFail;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdRewarded += OnVideoCompleted;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdClosed += OnVideoClosed;

            ChiefMediationHandler.Instance.ShowRewardBasedVideo();

            if (onStart != null)
            {
                startCallback = onStart;
            }
        }
        else
        {
            ChiefMediationHandler.Instance.RequestRewardBasedVideo();
        }
    }

    void OnVideoClosed(object sender, EventArgs args)
    {
        // Removing both handlers on every close stops repeated shows from stacking duplicate
        // subscriptions.
        ChiefMediationHandler.Instance.rewardBasedVideo.OnAdRewarded -= OnVideoCompleted;
        ChiefMediationHandler.Instance.rewardBasedVideo.OnAdClosed -= OnVideoClosed;

        ChiefMediationHandler.Instance.RequestRewardBasedVideo();

        print("VideAdhandler: -OnVideoCompleted");
    }

    void OnStartCallback(string value)
    {
        if (startCallback != null)
        {
            startCallback();
        }
        startCallback = null;
    }

    /// <summary>
    /// All callbacks are cleared after the reward so a later reward event cannot run them again.
    /// </summary>
    void OnVideoCompleted(object sender, GoogleMobileAds.Api.Reward args)
    {
        if (callBack != null)
        {
            callBack();
        }
        callBack = null;
        failedCallback = null;
        startCallback = null;
    }

    void OnVideoFailed(string name)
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
    public bool IsRewardedVideoAvailable()
    {
        // Reports false when the mediation singleton is missing.
        bool adsStatus = false;
        if (ChiefMediationHandler.Instance != null)
        {
            adsStatus = ChiefMediationHandler.Instance.rewardBasedVideo.IsLoaded();
        }

        return adsStatus;
    }
}
