/*
 * Exercises the top panel, pause menu, game over panel, coin- and chip-priced reward shops and the
 * purchase panel through scripted scenes, checking PlayerPrefs keys, Time.timeScale, which objects
 * are active and the "scene: name" lines a load prints. Pause, Tailor, Shop and Bows are script
 * fragments concatenated into scenes, and Tailor's top panel starts the coin count at 500.
 * PlayerPrefs persists across runs inside a test, so later steps rely on the saves and coin totals
 * that earlier steps left.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class TopPanelTests
{
    // The pause menu as a scene holds it: one kept object with its panels as children.
    const string Pause = "add Pause\nadd Pause/PausePanel\nadd Pause/Block BoxCollider2D\nadd Pause/Score Text\nadd Pause/High Text\n" +
        "give Pause GamePaused\nset Pause.tag GamePaused\nset Pause.Panel Pause/PausePanel\nset Pause.BlockPanel Pause/Block\n" +
        "set Pause.score_txt Pause/Score\nset Pause.highScore_txt Pause/High\nset PausePanel.active false\n";
    /// <summary>
    /// Top panel with three hearts and one RewardUnlocks event; SettingPanel gets a
    /// SettingsManager, whose playing sound appears in "show SettingPanel", and the out-of-coins
    /// panel starts hidden so a test can see it open.
    /// </summary>
    const string Tailor = "load TopPanelTailor heart=3 RewardUnlocks=1\ngive SettingPanel SettingsManager\nset outofcoins.active false\n";
    /// <summary>
    /// Purchase panel with five buy buttons and seven prize texts plus a top panel whose coin text
    /// the purchases update; the wait lets start-up run, which is when a stored timed no-ads flag
    /// is checked.
    /// </summary>
    const string Shop = "load PurchaseCoins buyBtns=5\ngive PurchaseCoins Purchaser PrizeTxts=7\nadd Top TopPanelTailor heart=3\nwait 0.1\n";

    /// <summary>
    /// Reads activeSelf, so an object under an inactive parent still counts as active.
    /// </summary>
    static bool Active(string path) => Play.Obj(path).activeSelf;

    [Fact]
    public void ToolDropPlaysTheDropSoundUntilTheToolAnimationEnds()
    {
        var host = new Host();
        string output = host.Run("load GuitarMakePart2 tool=6 ToolAnim=6 LineAnim=6 outerLine=6 Woods=6\nadd SettingPanel SettingsManager\n" +
            "set GuitarMakePart2.hitValue 2\nset GuitarMakePart2.AnimTime 1,1,1,1,1,1\nwait 0.1\n" +
            "call GuitarMakePart2.BeginDrag tool/0\ncall GuitarMakePart2.EndDrag\nshow SettingPanel");
        // Ending the drag of tool 0 plays the Drop sound while its one-second tool animation runs.
        Assert.Contains("SettingPanel: active, pos (0, 0, 0), sound Drop, [SettingsManager]", output);

        // After 1.1 s, past AnimTime, the sound has stopped and curId has moved on to the second
        // tool.
        output = host.Run("wait 1.1\nshow SettingPanel\nshow GuitarMakePart2.curId");
        Assert.Contains("SettingPanel: active, pos (0, 0, 0), [SettingsManager]", output);
        Assert.Contains("GuitarMakePart2.curId = 1", output);
    }

    [Fact]
    public void CoinsStartAt500AndLivesRunOutIntoGameOver()
    {
        var host = new Host();
        // Coins go 500, plus 20 is 520, minus 100 is 420, in both the text and CoinsCount;
        // updateScore 10 reaches the pause menu's score.
        string output = host.Run("scene Kitchen\n" + Tailor + Pause + "add Over GameOver\nset panel.active false\nwait 0.1\n" +
            "show Coins_txt\ncall TopPanelTailor.addCoins 20\ncall TopPanelTailor.removeStar 100\nshow Coins_txt\n" +
            "call TopPanelTailor.updateScore 10\ncall TopPanelTailor.RemoveLife 1\ncall TopPanelTailor.RemoveLife 1");
        Assert.Contains("text \"500\"", output);
        Assert.Contains("text \"420\"", output);
        Assert.Equal(420, PlayerPrefs.GetInt("CoinsCount"));
        Assert.Equal(10, Play.Obj("Pause").GetComponent<GamePaused>().score);
        // Two lost lives dim hearts from the end: heart/2 and heart/1 drop to alpha 0.5 while
        // heart/0 stays full.
        Assert.Equal(new[] { 1f, 0.5f, 0.5f }, new[] { 0, 1, 2 }.Select(i => Play.Obj("heart/" + i).GetComponent<CanvasGroup>().alpha));

        // Too few coins: nothing is taken and the out-of-coins panel opens.
        host.Run("call TopPanelTailor.removeStar 1000");
        Assert.Equal(420, PlayerPrefs.GetInt("CoinsCount"));
        Assert.True(Active("outofcoins"));

        // The third life lost dims the last heart and opens game over, paused.
        Assert.False(Active("panel"));
        host.Run("call TopPanelTailor.RemoveLife 1");
        Assert.True(Active("panel"));
        // Game over freezes time, and its score text copies the 10 from updateScore.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("10", Play.Obj("Over").GetComponent<GameOver>().score_txt.text);

        // OnMenu loads MiniGameMenu and sets timeScale back to 1.
        Assert.Contains("scene: MiniGameMenu", host.Run("call Over.OnMenu"));
        Assert.Equal(1, Time.timeScale);
        // Restart reloads the current Kitchen scene and Home loads Menu, each checked in a
        // separate run.
        foreach (var (button, scene) in new[] { ("OnRestart", "Kitchen"), ("OnHome", "Menu") })
            Assert.Contains("scene: " + scene, Play.Run("scene Kitchen\n" + Tailor + Pause + "add Over GameOver\nwait 0.1\ncall Over." + button));
    }

    [Fact]
    public void TopBarOpensStoreAndPauseAndLoadsItsScenes()
    {
        var host = new Host();
        // With IsMiniGame set, the store opens on panels/1 with panels/0 hidden and stops time.
        host.Run("scene Kitchen\nload TopPanelUI heart=3 panels=2\n" + Pause + "set TopPanelUI.IsMiniGame true\nwait 0.1\ncall TopPanelUI.StoreBtnClick");
        Assert.True(Active("IAP_Panel"));
        Assert.True(Active("panels/1") && !Active("panels/0"));
        Assert.Equal(0, Time.timeScale);
        host.Run("call TopPanelUI.closeIAPPanel\ncall TopPanelUI.PauseGame");
        Assert.False(Active("IAP_Panel"));
        Assert.True(Active("PausePanel"));

        foreach (var (button, scene) in new[] { ("GoToHome", "Bedroom"), ("GoToStoryWorld", "StoryLevel"), ("GoToMiniGames", "MiniGameMenu") })
            Assert.Contains("scene: " + scene, Play.Run("load TopPanelUI panels=2\ncall TopPanelUI." + button));
    }

    [Fact]
    public void EscapePausesOnlyInGameScenesAndInstructionsWaitForPlay()
    {
        var host = new Host();
        // Escape in Bedroom opens no pause panel; MinigameIns and InstrArry/1 start hidden so the
        // later check can see Instructions for LevelID 1 show them.
        host.Run("scene Bedroom\nload Instructions InstrArry=2\nset Instructions.LevelID 1\nset MinigameIns.active false\nset InstrArry/1.active false\n" + Pause +
            "wait 0.1\nkey Escape");
        Assert.False(Active("PausePanel"));
        // After 0.3 s the instructions are up and the game is paused through GamePaused until
        // PlayBtn resumes it.
        host.Run("wait 0.3");
        Assert.True(Active("MinigameIns") && Active("InstrArry/1"));
        Assert.Equal(0, Time.timeScale);
        var pause = Play.Obj("Pause").GetComponent<GamePaused>();
        Assert.True(pause.isGamePaused);
        host.Run("call Instructions.PlayBtn");
        Assert.False(Active("MinigameIns"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.isGamePaused);

        // In Kitchen, Escape pauses; RestartLevel reloads Kitchen and GoToMenu leaves for
        // MiniGameMenu, where Escape opens nothing.
        host.Run("scene Kitchen\nkey Escape");
        Assert.True(Active("PausePanel") && pause.isGamePaused);
        Assert.Equal(0, Time.timeScale);
        host.Run("call Pause.ResumeGamePlay");
        Assert.False(Active("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene: Kitchen", host.Run("key Escape\ncall Pause.RestartLevel"));
        Assert.Contains("scene: MiniGameMenu", host.Run("key Escape\ncall Pause.GoToMenu"));
        host.Run("key Escape");
        Assert.False(Active("PausePanel"));
        // GoToHome loads Bedroom with time running again.
        Assert.Contains("scene: Bedroom", host.Run("call Pause.GoToHome"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReloadedSceneWithItsOwnPauseMenuKeepsTheLiveOne()
    {
        var host = new Host();
        // RestartLevel reloads Kitchen while the kept Pause object lives on; the rebuilt scene
        // brings a second tagged GamePaused, Pause2.
        host.Run("scene Kitchen\n" + Tailor + Pause + "wait 0.1\ncall Pause.RestartLevel\n" + Tailor + "add Pause2 GamePaused\nset Pause2.tag GamePaused\n" +
            "wait 0.1\ncall TopPanelTailor.updateScore 10\nkey Escape");
        // The newcomer is destroyed and Instance stays the first, so the score shown after Escape
        // lands in the original Pause/Score text.
        Assert.Null(Host.Find("Pause2"));
        Assert.Same(Play.Obj("Pause").GetComponent<GamePaused>(), GamePaused.Instance);
        Assert.Equal("10", Play.Obj("Pause/Score").GetComponent<UnityEngine.UI.Text>().text);
    }

    /// <summary>
    /// Reward shop keyed "Bows" with three objects priced 50, 100 and 900, whose lock buttons are
    /// named Bows-index-price; Shop is configured while inactive and activated last, before the
    /// wait.
    /// </summary>
    const string Bows = Tailor + "add Shop\nset Shop.active false\ngive Shop RewardCoinManager rewardObjs=3 coinCounts=3\n" +
        "give RewardBtnD ObjManager myParts=1\nadd RewardBtnD/price Text\nset RewardBtnD.sprite lock\nset Shop.rewardName Bows\n" +
        "set Shop.coinCounts 50,100,900\nset Shop.alignWithObj true\nset Shop.rewardOnStart true\nset Shop.active true\nwait 0.1\n";

    /// <summary>
    /// Unlocked reward objects are interactable; locked ones are not.
    /// </summary>
    static bool Draggable(string path) => Play.Obj(path).GetComponent<CanvasGroup>().interactable;

    [Fact]
    public void CoinPricedRewardsUnlockOnlyWhenPaidFor()
    {
        var host = new Host();
        // Bows-1-100 shows price 100; UnlockReward fires the top panel's RewardUnlocks[0], and
        // EnableCurRewardObj then saves the unlock.
        string output = host.Run(Bows + "show Bows-1-100\ncall Shop.UnlockReward Bows-1-100");
        Assert.Contains("text \"100\"", output);
        Assert.Contains("TopPanelTailor.RewardUnlocks[0] fired", output);
        host.Run("call Shop.EnableCurRewardObj");
        // One character per object: "010" marks only index 1 unlocked; 500 minus 100 leaves 400
        // coins, and the paid button fades to alpha 0.
        Assert.Equal("010", PlayerPrefs.GetString("Bows"));
        Assert.Equal(400, PlayerPrefs.GetInt("CoinsCount"));
        Assert.True(Draggable("rewardObjs/1"));
        Assert.Equal(0, Play.Obj("Bows-1-100").GetComponent<CanvasGroup>().alpha);

        // Too few coins: the panel opens, nothing fires, nothing is taken or unlocked.
        output = host.Run("call Shop.UnlockReward Bows-2-900");
        Assert.DoesNotContain("fired", output);
        Assert.True(Active("outofcoins"));
        Assert.Equal(400, PlayerPrefs.GetInt("CoinsCount"));
        Assert.Equal("010", PlayerPrefs.GetString("Bows"));
        Assert.False(Draggable("rewardObjs/2"));

        // The next visit keeps the unlock.
        host.Run(Bows);
        Assert.False(Active("Bows-1-100"));
        Assert.True(Active("Bows-2-900"));
        // A save from a build with fewer objects gets locked places for the new ones.
        PlayerPrefs.SetString("Bows", "1");
        // The one-character save "1" is padded with locked places to "100", so only object 0 is
        // free and its button hidden.
        host.Run(Bows);
        Assert.False(Active("Bows-0-50"));
        Assert.True(Active("Bows-2-900"));
        Assert.Equal("100", PlayerPrefs.GetString("Bows"));

        // Unlock-all or no-ads-forever: the manager turns itself off and makes no locks.
        foreach (var flag in new[] { "GAME_UNLOCK", "GAME_NOADS_FLOOR" })
        {
            host = new Host();
            PlayerPrefs.SetInt(flag, 1);
            host.Run(Bows);
            Assert.False(Active("Shop"));
            Assert.Null(Host.Find("Bows-0-50"));
        }
    }

    [Fact]
    public void ChipRewardsLockItemsAndUnlockWithCoins()
    {
        var host = new Host();
        // Chip shop keyed "Hats" with three objects and two priced items, ids 1 and 2 at 200 and
        // 600 coins; each button gets an ObjManager pointing at itself, and each priced one an
        // icon child.
        var setup = Tailor + "add Chips\nset Chips.active false\ngive Chips CoinRewards RewardObjBtns=3 rewardBtns=2 rewardIds=2 coinCounts=2\n" +
            "set Chips.rewardName Hats\nset Chips.rewardIds 1,2\nset Chips.coinCounts 200,600\n";
        for (int i = 0; i < 3; i++) setup += $"give RewardObjBtns/{i} ObjManager myParts=1\nset RewardObjBtns/{i}.btn RewardObjBtns/{i}\n";
        for (int i = 0; i < 2; i++) setup += $"give rewardBtns/{i} ObjManager myParts=1\nset rewardBtns/{i}.btn rewardBtns/{i}\nadd rewardBtns/{i}/icon RectTransform\n";
        // RewardCheck leaves object 0 free and locks 1 and 2; the locked items are then found as
        // RewardObjBtns/Reward1 and Reward2, the second carrying price 600.
        host.Run(setup + "set Chips.active true\nwait 0.1\ncall Chips.RewardCheck");
        Assert.True(Draggable("RewardObjBtns/0"));
        Assert.False(Draggable("RewardObjBtns/1") || Draggable("RewardObjBtns/2"));
        Assert.Equal(600, Play.Obj("RewardObjBtns/Reward2").GetComponent<ObjManager>().rewardPrice);

        // Without test mode the chip alone unlocks nothing; the top panel charges and fires the unlock.
        host.Run("call Chips.UnlockReward RewardObjBtns/Reward1");
        Assert.Equal(0, PlayerPrefs.GetInt("Hats0"));
        Assert.Contains("RewardUnlocks[0] fired", host.Run("call TopPanelTailor.UnlockDressupReardWithCoin RewardObjBtns/Reward1"));
        // EnableCurRewardObj plays Reveal and saves Hats0 = 1 for Reward1; 500 minus 200 leaves
        // 300 coins.
        string output = host.Run("call Chips.EnableCurRewardObj\nshow SettingPanel");
        Assert.Contains("sound Reveal", output);
        Assert.Equal(1, PlayerPrefs.GetInt("Hats0"));
        Assert.Equal(300, PlayerPrefs.GetInt("CoinsCount"));
        Assert.True(Draggable("RewardObjBtns/1"));

        // 600 exceeds the 300 left, so Reward2 fires nothing, charges nothing and Hats1 stays 0.
        Assert.DoesNotContain("fired", host.Run("call TopPanelTailor.UnlockDressupReardWithCoin RewardObjBtns/Reward2"));
        Assert.Equal(300, PlayerPrefs.GetInt("CoinsCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("Hats1"));
    }

    [Fact]
    public void UnpaidPurchasesChangeNothing()
    {
        var host = new Host();
        // Without paysForTests the purchases fail: buyCoins 1500 asks for coins_pack4, four
        // failures are reported, and coins, flags and buttons stay as they were.
        string output = host.Run(Shop + "call PurchaseCoins.buyCoins 1500\ncall PurchaseCoins.buyNoAds\ncall PurchaseCoins.buyNoAdsForever\n" +
            "call PurchaseCoins.buyUnlockAll\ncall PurchaseCoins.buyCoins 7\ncall PurchaseCoins.RestorePurchases");
        Assert.Contains("Purchasing product asychronously: 'coins_pack4'", output);
        Assert.Equal(4, output.Split("Inside Purchase Manager : FAILED").Length - 1);
        Assert.Equal(500, PlayerPrefs.GetInt("CoinsCount", 500));
        foreach (var flag in new[] { "GAME_NOADS", "GAME_NOADS_FOREVER", "GAME_NOADS_FLOOR", "GAME_UNLOCK" })
            Assert.Equal(0, PlayerPrefs.GetInt(flag));
        Assert.True(Active("removeAdsBtn") && Active("removeAdsForeverBtn") && Active("unlockall_btn"));
    }

    [Fact]
    public void PaidPurchasesGrantCoinsAndFlags()
    {
        var host = new Host();
        // A second shop scene: the store set up by the first one answers to this one's buttons.
        host.Run(Shop + Shop);
        // A static switch that makes purchases succeed; the finally block turns it off again so
        // later tests see failing purchases.
        UnityPurchasing.paysForTests = true;
        try
        {
            // Running totals from 500: +100 = 600, +220 = 820, +500 = 1320, +1500 = 2820, +300 =
            // 3120, each mirrored in Coins_txt.
            foreach (var (coins, total) in new[] { (100, 600), (220, 820), (500, 1320), (1500, 2820), (300, 3120) })
            {
                host.Run("call PurchaseCoins.buyCoins " + coins);
                Assert.Equal(total, PlayerPrefs.GetInt("CoinsCount"));
                Assert.Equal(total.ToString(), Play.Obj("Coins_txt").GetComponent<UnityEngine.UI.Text>().text);
            }
            // Timed no-ads sets GAME_NOADS, writes a 7DAYSCHECK stamp and hides its button.
            host.Run("call PurchaseCoins.buyNoAds");
            Assert.Equal(1, PlayerPrefs.GetInt("GAME_NOADS"));
            Assert.NotEqual("", PlayerPrefs.GetString("7DAYSCHECK"));
            Assert.False(Active("removeAdsBtn"));
            // No-ads-forever sets both GAME_NOADS_FOREVER and GAME_NOADS_FLOOR, unlock-all sets
            // GAME_UNLOCK, and both buttons hide.
            host.Run("call PurchaseCoins.buyNoAdsForever\ncall PurchaseCoins.buyUnlockAll");
            Assert.Equal(1, PlayerPrefs.GetInt("GAME_NOADS_FOREVER"));
            Assert.Equal(1, PlayerPrefs.GetInt("GAME_NOADS_FLOOR"));
            Assert.Equal(1, PlayerPrefs.GetInt("GAME_UNLOCK"));
            Assert.False(Active("removeAdsForeverBtn") || Active("unlockall_btn"));
        }
        finally { UnityPurchasing.paysForTests = false; }
    }

    [Fact]
    public void TimedNoAdsRunsOutAfterSevenDays()
    {
        // A stamp 6 days old keeps the flag and the button hidden; 8 days old clears the flag and
        // shows the button again.
        foreach (var (daysAgo, kept) in new[] { (6, true), (8, false) })
        {
            var host = new Host();
            PlayerPrefs.SetInt("GAME_NOADS", 1);
            // The stamp is Convert.ToString of a DateTime, so it follows the current culture's
            // date format.
            PlayerPrefs.SetString("7DAYSCHECK", Convert.ToString(DateTime.Now.AddDays(-daysAgo)));
            host.Run(Shop);
            Assert.Equal(kept ? 1 : 0, PlayerPrefs.GetInt("GAME_NOADS"));
            Assert.Equal(!kept, Active("removeAdsBtn"));
        }
        // A flag with no purchase stamp does not stand.
        var fresh = new Host();
        PlayerPrefs.SetInt("GAME_NOADS", 1);
        fresh.Run(Shop);
        Assert.Equal(0, PlayerPrefs.GetInt("GAME_NOADS"));
    }
}
