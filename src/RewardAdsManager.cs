/*
 * Offers a rewarded video behind a popup, one popup when a video is loaded and another when not,
 * and on confirmation shows the video through ChiefMediationHandler. Awake subscribes handlers to
 * the handler's rewardBasedVideo events and OnDestroy removes them. Of those handlers, only the
 * rewarded one does more than log: it raises OnVideoComplete. CloseAndPlayAdVideo attaches
 * RewardManager.instance.videoEndedSuccessfully to OnVideoComplete before the video is shown.
 */
using UnityEngine;

public class RewardAdsManager : MonoBehaviour
{
    public static RewardAdsManager Instance;
    void Awake()
    {
        // Only the first instance becomes Instance; a later one still subscribes its own handlers.
        if(Instance == null)
        {
            Instance = this;
        }
        // Unsubscribing before subscribing keeps this instance from holding two copies of each
        // handler.
        AdDisable();
        AdEnable();
        print("Come newwww-------------------------------------------");
    }

    void AdEnable()
    {
        if (ChiefMediationHandler.Instance != null)
        {
            // A video is requested as soon as the handler exists; nothing is requested when it is
            // missing.
            ChiefMediationHandler.Instance.RequestRewardBasedVideo();
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdRewarded += RewardedVideoAdResultComplete;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdClosed += RewardedVideoAdResultIncomplete;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdLoaded += RewardedVideoAdAvailable;
            // OnAdFailedToLoad gets two handlers, so a load failure is logged twice.
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad += RewardedVideoAdFetchFailed;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad += RewardedVideoAdShowFailed;
        }
    }
    // A destroyed instance lets go of the shared rewarded video object, so only the live one answers it.
    void OnDestroy()
    {
        AdDisable();
    }
    void AdDisable()
    {
        if (ChiefMediationHandler.Instance != null)
        {
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdRewarded -= RewardedVideoAdResultComplete;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdClosed -= RewardedVideoAdResultIncomplete;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdLoaded -= RewardedVideoAdAvailable;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad -= RewardedVideoAdFetchFailed;
            ChiefMediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad -= RewardedVideoAdShowFailed;
        }
    }

    public System.Action OnVideoComplete;
    public System.Action OnVideoFailed;

    public GameObject[] AdPopups;
    public GameObject blockScreen;

    /// <summary>
    /// Remembers which popup RewardVideoPlay opened, so CloseRewardAdPopup closes that one.
    /// </summary>
    private GameObject ActivePopup;
    public void RewardVideoPlay()
    {
        // Asks the ad object, so the "play" popup shows only while a video is loaded.
        if (IsAvailable())
        {
            // blockScreen is raised with either popup and lowered again in CloseRewardAdPopup.
            blockScreen.SetActive(true);
            ActivePopup = AdPopups[0];
            AdPopups[0].popUp(0, 1, 0.75f);
        }
        else
        {
            ActivePopup = AdPopups[1];
            blockScreen.SetActive(true);
            AdPopups[1].popUp(0, 1, 0.75f);
        }

    }


    public void CloseRewardAdPopup()
    {
        blockScreen.SetActive(false);
        ActivePopup.popUp(1, 0, 0.75f);
    }

    public void CloseAndPlayAdVideo()
    {

        // Removed first, so a call that shows no video leaves no second listener behind.
        OnVideoComplete -= RewardManager.instance.videoEndedSuccessfully;
        // RewardManager.instance must exist at this point.
        OnVideoComplete += RewardManager.instance.videoEndedSuccessfully;

        // The popup is closed before the video is asked for.
        CloseRewardAdPopup();

        ShowRewardedAd();
    }
    void ShowRewardedAd()
    {
        Debug.Log("RewardAd - ShowRewardedAd - Begin");
        // With no mediation handler the call only logs and returns, and OnVideoComplete is not
        // raised.
        if (ChiefMediationHandler.Instance == null)
        {
            Debug.Log("RewardAd - ShowRewardedAd - HeyzapHandler Instance = null");
            return;
        }
        Debug.Log("RewardAd - ShowRewardedAd - End");
        ChiefMediationHandler.Instance.ShowRewardBasedVideo();
    }

    public bool IsAvailable()
    {
        // Asks the ad object directly, so it reflects whether an ad is loaded right now.
        return (ChiefMediationHandler.Instance != null) ? ChiefMediationHandler.Instance.rewardBasedVideo.IsLoaded() : false;
    }
    void RewardedVideoAdResultComplete(object sender, System.EventArgs args)
    {
        Debug.Log("RewardAd - RewardedVideoAdResultComplete - adTag " + args);

        // The null check covers the case where nothing has subscribed.
        if (OnVideoComplete != null)
        {

            OnVideoComplete();
        }
    }

    void RewardedVideoAdResultIncomplete(object sender, System.EventArgs args)
    {
        // A closed ad only logs here; neither OnVideoComplete nor OnVideoFailed is raised.
        Debug.Log("RewardAd - RewardedVideoAdResultIncomplete - adTag " + args);
    }

    void RewardedVideoAdAvailable(object sender, System.EventArgs args)
    {
        Debug.Log("RewardAd - RewardedVideoAdAvailable - adTag " + args);
    }

    void RewardedVideoAdFetchFailed(object sender, System.EventArgs args)
    {
        Debug.Log("RewardAd - RewardedVideoAdFetchFailed - adTag " + args);
    }

    void RewardedVideoAdShowFailed(object sender, System.EventArgs args)
    {
        Debug.Log("RewardAd - RewardedVideoAdShowFailed - adTag " + args);
    }
}
