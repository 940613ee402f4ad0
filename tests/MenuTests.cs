/*
 * Drives MenuScene from host input lines and checks state, labels, active objects and the prefs
 * saved to file. It covers the main menu, skin selection with buying by coins or rewarded video,
 * mode selection and the hand-over into the Jungle. Saved writes prefs before any menu opens,
 * because the menus load them, and Selection clicks through to the skin menu. HostTest's
 * constructor starts the ad result as Finished and billing as unpaid; a test that changes
 * AdNetwork.Result does so only for its later clicks.
 */
using GameServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GS = GameManager.GameState;

/// <summary>The menus of MenuScene, then the rules and error paths they rest on.</summary>
public class MenuTests : HostTest
{
    /// <summary>
    /// Play opens the skin menu from the main menu; Mode goes on from the skin menu to mode
    /// selection.
    /// </summary>
    const string Play = "click btn_PlayMM BtnOnClick", Mode = "click btn_Play onBtnClick btn_Play";
    static string Txt(string o) => Obj(o).GetComponent<Text>().text;
    static bool On(string o) => Obj(o).activeSelf;
    static float Alpha(string o) => Obj(o).GetComponent<CanvasGroup>().alpha;
    /// <summary>
    /// Name of the first material on a snake's body mesh; the tests compare it by prefix.
    /// </summary>
    static string Skin(string o) => Obj(o + "/SnakeBody").GetComponent<SkinnedMeshRenderer>().materials[0].name;
    /// <summary>
    /// One frame lets the main menu come up before Play, and one more lets the skin menu open
    /// before the given lines run.
    /// </summary>
    static void Selection(params string[] lines) { Run("frames 1", Play, "frames 1"); Run(lines); }
    static void Saved(int coins = 0, int unlocked = 1, int level = 0)
    {
        UserPrefs.totalCoins = coins; UserPrefs.unlockLevelsArrays[0] = unlocked; UserPrefs.currentLevel = level;
        UserPrefs.Save();
    }

    [Fact]
    public void StartShowsMainMenuWithMusicTrackerAndNoRunClip()
    {
        Run("frames 1");
        Assert.Equal(GS.MAINMENU, State);
        Assert.NotNull(Obj("MainMenu(Clone)"));
        Assert.True(Saw("sound: SoundManager menuBGSound") && Saw("tracker: created"));
        // A clip put on the run sound source is cleared when MenuScene loads again.
        SingeltonBase<SoundManager>.Instance.runSoundSource.clip = new AudioClip("run");
        Run("scene MenuScene", "frames 1");
        Assert.Null(SingeltonBase<SoundManager>.Instance.runSoundSource.clip);
    }

    [Fact]
    public void MainMenuButtons()
    {
        // The three link buttons each report a url line and MoreGames reports an ad line. Settings
        // moves to LEVELSETTINGS, and the fan flags are set after these clicks.
        Run("frames 1", "click btn_Facebook BtnOnClick", "click btn_Twitter BtnOnClick", "click btn_MoreGames BtnOnClick",
            "click btn_MoreGames MoreGames", "click btn_Settings BtnOnClick", "frames 1");
        Assert.True(Saw("url: http://www.facebook.com/") && Saw("url: http://www.twitter.com/") && Saw("url: https://play.google.com/") && Saw("ad: more games"));
        Assert.Equal(GS.LEVELSETTINGS, State);
        Run(Play, "frames 1");
        Assert.True(Saw("analytics: MainMenu:Play"));
        Assert.Equal(GS.VEHICLESELECTIONMENU, State);
        Assert.NotNull(Obj("#PlayerSelectionMenu"));
        Assert.True(UserPrefs.isFbFan && UserPrefs.isTwitterAnnouncer);
        // The skin menu puts the camera at pos1; leaving it puts the camera back at Position01.
        Assert.Equal(Obj("pos1").transform.position, Obj("Main Camera").transform.position);
    }

    [Fact]
    public void SkinSelectionPreviewsBackSavesAndPlayFallsBackToSkin0()
    {
        // Skin 2 is locked behind a video ad, so the coin icon is hidden; skin 3 costs 1000 coins
        // and shows it. Back saves the last previewed skin (3) and shows it on the main menu's
        // snake, but entering mode selection with skin 3 still locked saves skin 0 instead.
        Selection("click #PlayerSelectionMenu onBtnClick 2", "frames 1");
        Assert.Equal(2, UserPrefs.playerID);
        Assert.StartsWith("skin2_head", Skin("MenuPlayer"));
        Assert.True(On("BuyPopup") && On("img_BuyBadge2") && !On("img_BuyBadge0"));
        Assert.Equal("Watch video ad to unclock texture", Txt("lbl_UnlockText"));
        Assert.False(Obj("img_Coins").GetComponent<Image>().enabled);
        Assert.Equal("0", Txt("lbl_TotalCoins"));
        Run("click #PlayerSelectionMenu onBtnClick 3", "frames 1");
        Assert.Contains("1000 Coins?", Txt("lbl_UnlockText"));
        Assert.True(Obj("img_Coins").GetComponent<Image>().enabled);
        Run("click btn_Back onBtnClick btn_Back", "frames 1");
        Assert.Equal(GS.MAINMENU, State);
        Assert.Equal(Obj("Position01").transform.position, Obj("Main Camera").transform.position);
        Assert.StartsWith("skin3_head", Skin("MainMenuPlayer"));
        UserPrefs.Load();
        Assert.Equal(3, UserPrefs.playerID);
        Run(Play, "frames 1");
        Assert.Equal(1, Alpha("btn_Unlock"));
        Assert.Equal(1, Alpha("img_Lock"));
        // The locked-skin view also sets the tenth health-bar image to the sprite named disable.
        Assert.Equal("disable", Obj("WolfHealthbar_10").GetComponent<Image>().sprite.name);
        Run(Mode, "frames 1");
        Assert.Equal(GS.MODESELECTION, State);
        UserPrefs.Load();
        Assert.Equal(0, UserPrefs.playerID);
    }

    [Fact]
    public void SelectionListenerButtonsAndLockedPlayDoesNothing()
    {
        // With skin 1 selected and locked, Play neither changes state nor reports analytics; skin
        // 0 is unlocked, so the same Play reaches MODESELECTION.
        Selection("click #PlayerSelectionMenu onBtnClick 1", "click btn_Play BtnOnClick", "frames 1");
        Assert.Equal(GS.VEHICLESELECTIONMENU, State);
        Assert.False(Saw("PlayerSelection:Play"));
        Run("click #PlayerSelectionMenu onBtnClick 0", "click btn_Unlock BtnOnClick", "click btn_Play BtnOnClick", "frames 1");
        Assert.True(Saw("sound: GamePlayEffects buttonClickSound") && Saw("analytics: PlayerSelection:Play"));
        Assert.Equal(GS.MODESELECTION, State);
        // Two Back presses: mode selection back to the skin menu, then the skin menu back to the
        // main menu.
        Run("click btn_Back onBackBtnClick", "frames 1", "click btn_Back BtnOnClick", "frames 1");
        Assert.Equal(GS.MAINMENU, State);
        // Opening the Store from the skin menu destroys that menu.
        Run(Play, "frames 1", "click btn_Store BtnOnClick", "frames 1");
        Assert.Equal(GS.STORE, State);
        Assert.Null(Obj("#PlayerSelectionMenu"));
    }

    [Fact]
    public void BuySkin3WithCoins()
    {
        // 1200 - 1000 leaves 200 coins, and skin 3's unlock is saved.
        Saved(coins: 1200);
        Selection("click #PlayerSelectionMenu onBtnClick 3", "click BuyPopup onBtnClick btn_Yes", "frames 1");
        Assert.False(On("BuyPopup") || On("img_BuyBadge3"));
        Assert.Equal("200", Txt("lbl_TotalCoins"));
        UserPrefs.Load();
        Assert.True(UserPrefs.playerUnlockArray[3]);
        Assert.Equal(200, UserPrefs.totalCoins);
    }

    [Fact]
    public void CoinPurchaseBelowThePriceGoesOutOfCoins()
    {
        // 999 is one short of 1000, so neither the coins nor the unlock change; the state becomes
        // OUTOFCOINS and the buy popup stays open.
        Saved(999);
        Selection("click #PlayerSelectionMenu onBtnClick 3", "click BuyPopup onBtnClick btn_Yes", "frames 1");
        UserPrefs.Load();
        Assert.False(UserPrefs.playerUnlockArray[3]);
        Assert.Equal(999, UserPrefs.totalCoins);
        Assert.Equal(GS.OUTOFCOINS, State);
        Assert.True(On("BuyPopup"));
    }

    [Fact]
    public void RewardedVideoCoinsSkinAndRestore()
    {
        // With ads Finished, free coins pay 200 and skin 1 unlocks by video, while restore finds
        // nothing because no purchase was made. After the result is set to Skipped, skin 2's video
        // unlocks nothing.
        Selection("click btn_FreeCoins onBtnClick btn_FreeCoins", "click #PlayerSelectionMenu onBtnClick 1", "click BuyPopup onBtnClick btn_Yes",
            "click btn_Restore onBtnClick btn_Restore");
        AdNetwork.Result = AdResult.Skipped;
        Run("click #PlayerSelectionMenu onBtnClick 2", "click BuyPopup onBtnClick btn_Yes", "frames 1");
        Assert.Equal("200", Txt("lbl_TotalCoins"));
        Assert.True(Saw("billing: restore -> nothing"));
        UserPrefs.Load();
        Assert.Equal(200, UserPrefs.totalCoins);
        Assert.True(UserPrefs.playerUnlockArray[1]);
        Assert.False(UserPrefs.playerUnlockArray[2]);
    }

    [Fact]
    public void ModeSelectionLockedFreeModeAskBackAndYes()
    {
        // One unlocked level keeps free mode locked. No on the video-ad question closes it, and
        // Yes plays the Finished ad and loads the Jungle in free mode.
        Selection(Mode, "frames 1");
        Assert.True(Obj("img_FreeModeLock").GetComponent<Image>().enabled);
        Run("click btn_FreeMode onFreeModeBtnClick", "click VideoAdConfirmation(Clone) onNoBtnClick", "frames 1");
        Assert.Null(Obj("VideoAdConfirmation(Clone)"));
        Run("click btn_Back onBackBtnClick", "frames 1");
        Assert.Equal(GS.VEHICLESELECTIONMENU, State);
        Run(Mode, "frames 1", "click btn_FreeMode onFreeModeBtnClick", "click VideoAdConfirmation(Clone) onYesBtnClick", "frames 2");
        Assert.Equal(Constants.ModeType.FREEMODE, Constants.currentModeType);
        Assert.Equal(GS.GAMEPLAY, State);
        Assert.True(Saw("scene: Jungle"));
    }

    [Theory]
    [InlineData(6)]
    [InlineData(7)]
    public void FreeModeOpensStraightOnlyPastSixUnlockedLevels(int unlocked)
    {
        // Six unlocked levels still ask for a video ad and stay on MODESELECTION; seven open free
        // mode at once.
        Saved(unlocked: unlocked);
        Selection(Mode, "frames 1");
        Assert.Equal(unlocked <= 6, Obj("img_FreeModeLock").GetComponent<Image>().enabled);
        Run("click btn_FreeMode onFreeModeBtnClick", "frames 2");
        Assert.Equal(unlocked <= 6, Obj("VideoAdConfirmation(Clone)") != null);
        Assert.Equal(unlocked <= 6 ? GS.MODESELECTION : GS.GAMEPLAY, State);
    }

    [Fact]
    public void CareerStartsTheCurrentLevelWithItsMission()
    {
        // Saved level 5 is a FISHERMAN_KILLING mission of three kills.
        Saved(level: 5);
        Selection(Mode, "frames 1", "click btn_CareerMode onCareerModeBtnClick", "frames 2");
        Assert.True(Saw("scene: Jungle") && Saw("analytics: GamePlay:LevelStart5"));
        Assert.Equal(GS.GAMEPLAY, State);
        Assert.Equal(Constants.ModeType.CAREERMODE, Constants.currentModeType);
        Assert.Equal(Constants.LevelType.FISHERMAN_KILLING, Constants.currentLevelType);
        Assert.Equal(3, Variables.currentMissionCount);
    }

    [Fact]
    public void AmazonBuildHasNoTrackerAndOpensTheStoreForMoreGames()
    {
        // Lines is cleared so that the tracker line from the host's own start does not count; the
        // reloaded MenuScene must not create a tracker.
        UserPrefs.isAmazonBuild = true;
        EngineHost.Lines.Clear();
        Run("scene MenuScene", "frames 1", "click btn_MoreGames MoreGames");
        Assert.False(Saw("tracker"));
        Assert.True(Saw("url: amzn://apps/android"));
    }

    [Fact]
    public void RateUsOnEverySecondReturnFromPause()
    {
        // The first return home from pause raises rateCount to 1; the second shows RateUs and
        // resets it to 0.
        StartCareerLevel(0);
        Run("click Manager pauseGame", "frames 1", "click btn_Home BtnOnClick", "frames 3");
        Assert.Equal(GS.MAINMENU, State);
        Assert.Equal(1, Variables.rateCount);
        StartCareerLevel(0);
        Run("click Manager pauseGame", "frames 1", "click btn_Home BtnOnClick", "frames 3");
        Assert.Equal(GS.RATEUS, State);
        Assert.NotNull(Obj("RateUs(Clone)"));
        Assert.Equal(0, Variables.rateCount);
    }
}
