using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's rewarded-video mediation: one instance kept across scenes, holding the ad SDK's
/// rewarded video object that the video handlers subscribe to.
/// </summary>
public class ChiefMediationHandler : MonoBehaviour
{

    public static ChiefMediationHandler Instance;

    public RewardBasedVideoAd rewardBasedVideo;

    [SerializeField]
    private string rewardedVideoUnitId;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
    }

    void Start()
    {
        RequestRewardBasedVideo();
    }

    public void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardedVideoUnitId);
    }

    /// <summary>
    /// A shown video is used up, so the next one is loaded as soon as it closes.
    /// </summary>
    void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        RequestRewardBasedVideo();
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }
}
