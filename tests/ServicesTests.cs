using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel;
using WelbeVel.Ads.Api;
using WelbeVel.Analytics.Api;
using WelbeVel.Analytics.Impl;
using Xunit;

public class ServicesTests
{
    class AnalyticsLog : IAnalyticsHandler
    {
        public readonly List<string> Calls = new List<string>();
        public void LogEvent(string c, string a, string l, long v) { }
        public void LogException(string d, bool f) { }
        public void LogScreen(string title) => Calls.Add("screen " + title);
        public void LogSocial(string n, string a, string t) { }
        public void StartSession() => Calls.Add("start");
        public void StopSession() => Calls.Add("stop");
    }

    class Switch : INotificationHandler
    {
        public bool State = true;
        public List<bool> Set = new List<bool>();
        public bool GetEnabledState() => State;
        public void SetEnabledState(bool on) => Set.Add(on);
    }

    const string RewardScene = "load ChiefMediationHandler\nadd RA RewardAdsManager AdPopups=2\nadd RM RewardManager rewardObjs=3\n" +
        "set RewardBtnD.sprite lock\nset RM.rewardName DRESS\nset RM.rewardOnStart true\nwait 0.1\n";

    static bool Open(string path) => Play.Obj(path).GetComponent<CanvasGroup>().interactable;

    [Fact]
    public void RegistryBuildsNullServicesThatCloseThenFailAndNeverReward()
    {
        var host = new Host();
        string output = host.Run("load AdHandlerDebugger\nwait 0.1");
        Assert.DoesNotContain("exception", output);

        var handler = WelbeVelManager.Advertisement.AdHandler;
        Assert.IsType<NullAdHandler>(handler);
        Assert.IsType<NullAnalyticsService>(((AnalyticsHandler)WelbeVelManager.AnalyticsHandler).AnalyticsService);
        Assert.False(WelbeVelManager.NotificationHandler.GetEnabledState());
        Assert.NotNull(WelbeVelManager.LoadingScreenHandler);

        var calls = new List<string>();
        WelbeVelManager.Advertisement.ShowInterstitialAd(() => calls.Add("closed"), () => calls.Add("failed"));
        WelbeVelManager.Advertisement.ShowRewardedVideoAd("shop", () => calls.Add("reward"), () => calls.Add("closed"), () => calls.Add("failed"));
        Assert.Equal(new[] { "closed", "failed", "closed", "failed" }, calls);

        // The Null handler raises none of its events; raised by hand, the debugger logs them.
        var raise = (Action<string>)typeof(NullAdHandler).GetField("OnInterstitialAdShowFailed", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handler);
        var old = Console.Out;
        var log = new System.IO.StringWriter();
        Console.SetOut(log);
        try { raise("Null"); }
        finally { Console.SetOut(old); }
        Assert.Contains("OnInterstitialAdShowFailed Null", log.ToString());
    }

    [Fact]
    public void SceneChangeGoesThroughTheAdOnceAndMenuLoadsByIndex()
    {
        var host = new Host();
        string output = host.Run("scenes Menu Bedroom Kitchen\nload LoadSceneControl\ngive LoadSceneControl CanvasGroup\n" +
            "give \"Main Camera\" SwitchScene\ncall LoadSceneControl.LoadSceneWithAds Bedroom\nwait 0.1");
        // One load, from the loading screen after the ad (closed and failed both answer).
        Assert.Equal(1, output.Split('\n').Count(l => l == "scene: Bedroom"));
        Assert.Equal("Bedroom", SceneManager.GetActiveScene().name);
        Assert.Null(Play.Obj("LoadSceneControl"));

        output = host.Run("load MenuText\nset MenuText.indexToLoad 2\ncall MenuText.LoaderThing");
        Assert.Contains("scene: Kitchen", output);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        // Without SwitchScene on the camera nothing is loaded.
        output = host.Run("load LoadSceneControl\ngive LoadSceneControl CanvasGroup\ncall LoadSceneControl.LoadSceneWithAds Bedroom\nwait 0.1");
        Assert.Contains("NullReferenceException", output);
        Assert.DoesNotContain("scene:", output);
    }

    [Fact]
    public void SessionStartsOnStartOutlivesSceneChangesAndStopsOnDestroy()
    {
        var saved = WelbeVelManager.AnalyticsHandler;
        var log = new AnalyticsLog();
        WelbeVelManager.AnalyticsHandler = log;
        try
        {
            var host = new Host();
            host.Run("load MenuText\nadd Session AnalyticsBehaviourSession\nwait 0.1\nload LoadSceneControl\nwait 0.1");
            Assert.Equal(new[] { "start" }, log.Calls);
            UnityEngine.Object.Destroy(Play.Obj("Session"));
            host.Run("wait 0.1");
            Assert.Equal(new[] { "start", "stop" }, log.Calls);

            // The handler's own session object survives a scene change before its first frame.
            log.Calls.Clear();
            new AnalyticsHandler(new NullAnalyticsService());
            string output = host.Run("load MenuText\nwait 0.1");
            Assert.DoesNotContain("exception", output);
            Assert.Equal(new[] { "start" }, log.Calls);
        }
        finally { WelbeVelManager.AnalyticsHandler = saved; }
    }

    [Fact]
    public void NotificationToggleShowsTheHandlersStateAndPassesChanges()
    {
        var host = new Host();
        host.Run("load NotificationToggleButton\nset NotificationToggleButton.isOn true\nset NotificationToggleButton.active false\nset NotificationToggleButton.active true");
        // The Null services stay off, so the toggle shows off again when re-enabled.
        Assert.False(Play.Obj("NotificationToggleButton").GetComponent<Toggle>().isOn);

        var saved = WelbeVelManager.NotificationHandler;
        var handler = new Switch();
        WelbeVelManager.NotificationHandler = handler;
        try
        {
            new Host().Run("load NotificationToggleButton\nset NotificationToggleButton.isOn false\nset NotificationToggleButton.isOn true");
            Assert.Equal(new[] { false, true }, handler.Set);
        }
        finally { WelbeVelManager.NotificationHandler = saved; }
    }

    [Fact]
    public void RewardedVideoUnlocksAndSavesTheClickedItem()
    {
        var host = new Host();
        string output = host.Run(RewardScene + "call RM.rewardAdClick RM/RewardBtn-1\ncall RA.CloseAndPlayAdVideo");

        Assert.Contains("RM.OnComplete fired", output);
        Assert.Equal("010", PlayerPrefs.GetString("DRESS"));
        Assert.Equal(0, Play.Obj("RM/RewardBtn-1").GetComponent<CanvasGroup>().alpha);
        Assert.True(Open("rewardObjs/1"));
        Assert.False(Open("rewardObjs/0"));
        Assert.True(Play.Obj("rewardPart").GetComponent<ParticleSystem>().isPlaying);

        // The next video loads a frame after the close: a click before then gets the no-video popup, and its
        // Watch leaves no listener behind. The next video unlocks once, and only the clicked item.
        output = host.Run("set AdPopups/1.active false\ncall RM.rewardAdClick RM/RewardBtn-0\ncall RA.CloseAndPlayAdVideo\nwait 0.1\n" +
            "call RM.rewardAdClick RM/RewardBtn-2\ncall RA.CloseAndPlayAdVideo\nwait 0.1");
        Assert.True(Play.Obj("AdPopups/1").activeSelf);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "RM.OnComplete fired"));
        Assert.Equal("011", PlayerPrefs.GetString("DRESS"));

        // A later visit hides the saved unlocks' buttons.
        host.Run(RewardScene);
        Assert.False(Play.Obj("RM/RewardBtn-2").activeSelf);
        Assert.True(Play.Obj("RM/RewardBtn-0").activeSelf);
        // A save from a build with fewer objects gets locked places for the new ones.
        PlayerPrefs.SetString("DRESS", "1");
        host.Run(RewardScene);
        Assert.False(Play.Obj("RM/RewardBtn-0").activeSelf);
        Assert.True(Play.Obj("RM/RewardBtn-2").activeSelf);
        PlayerPrefs.SetString("DRESS", "011");
        // Without rewardOnStart an unlock keeps the other saved unlocks.
        host.Run(RewardScene.Replace("set RM.rewardOnStart true\n", "") + "call RM.rewardAdClick RM/RewardBtn-0\ncall RA.CloseAndPlayAdVideo\nwait 0.1");
        Assert.Equal("111", PlayerPrefs.GetString("DRESS"));
        // With unlock-all bought there are no locks.
        host = new Host();
        PlayerPrefs.SetInt("GAME_UNLOCK", 1);
        host.Run(RewardScene);
        Assert.False(Play.Obj("RM").activeSelf);
        Assert.Null(Play.Obj("RM/RewardBtn-0"));
    }

    [Fact]
    public void ALeftScenesPendingWatchGrantsNothingInTheNextScene()
    {
        var host = new Host();
        // A Watch with no video loaded leaves its listener pending when the scene is left.
        host.Run(RewardScene + "call RM.rewardAdClick RM/RewardBtn-1\ncall RA.CloseAndPlayAdVideo\n" +
            "call RM.rewardAdClick RM/RewardBtn-0\ncall RA.CloseAndPlayAdVideo");
        string output = host.Run(RewardScene + "call RM.rewardAdClick RM/RewardBtn-2\ncall RA.CloseAndPlayAdVideo");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "RM.OnComplete fired"));
        Assert.Equal("011", PlayerPrefs.GetString("DRESS"));
    }

    [Fact]
    public void VideoHandlerRewardsOnlyAShownVideoAndRequestsWhenNoneIsReady()
    {
        var host = new Host();
        host.Run("load ChiefMediationHandler\nadd VH VideoAdHandler");
        int rewards = 0;
        // Nothing is loaded before the first frame: the callback is dropped and a load requested.
        VideoAdHandler.Instance.ShowRewardVideo(() => rewards++);
        Assert.False(VideoAdHandler.Instance.IsRewardedVideoAvailable());
        host.Run("wait 0.1");
        Assert.True(VideoAdHandler.Instance.IsRewardedVideoAvailable());
        Assert.Equal(0, rewards);

        VideoAdHandler.Instance.ShowRewardVideo(() => rewards++);
        Assert.Equal(1, rewards);
        Assert.False(VideoAdHandler.Instance.IsRewardedVideoAvailable());
        host.Run("wait 0.1");
        VideoAdHandler.Instance.ShowRewardVideo(() => rewards++);
        // One reward per show: the handlers of the first show were removed on its close.
        Assert.Equal(2, rewards);

        // The static handler answers a show with no video loaded with its failure callback.
        int fails = 0;
        VideoAdHandlerExample.ShowRewardVideo(() => rewards++, () => fails++);
        Assert.Equal(1, fails);
        host.Run("wait 0.1");
        VideoAdHandlerExample.ShowRewardVideo(() => rewards++, () => fails++);
        Assert.Equal(3, rewards);
        Assert.Equal(1, fails);
    }

    [Fact]
    public void MoreButtonClickOpensTheMoreGamesPanel()
    {
        var host = new Host();
        host.Run("load MoreGamesManager\nset moreGamesPanel.active false\nadd More MoreButtonClick\nwait 0.1");
        Assert.False(Play.Obj("moreGamesPanel").activeSelf);
        host.Run("call More.OnPointerClick");
        Assert.True(Play.Obj("moreGamesPanel").activeSelf);
        // A scene without the manager: the click opens nothing and throws nothing.
        string output = host.Run("load MoreButtonClick\nwait 0.1\ncall MoreButtonClick.OnPointerClick");
        Assert.DoesNotContain("Exception", output);
    }
}
