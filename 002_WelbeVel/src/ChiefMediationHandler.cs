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

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }
}
