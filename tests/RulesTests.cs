using UnityEngine;
using Xunit;
using GS = GameServices;
using M = GameManager.GameState;

/// <summary>The rules the game's added classes carry (issue 2), through the game's own code.</summary>
public class RulesTests : HostTest
{
    static GameManager Game => SingeltonBase<GameManager>.Instance;

    [Fact]
    public void UserPrefsSavedComeBackAfterARestart()
    {
        UserPrefs.totalCoins = 750; UserPrefs.currentLevel = 4; UserPrefs.isSound = false; UserPrefs.isFbFan = true;
        UserPrefs.unlockLevelsArrays[0] = 5; UserPrefs.playerUnlockArray[2] = true; UserPrefs.currentChallenge11 = 3;
        UserPrefs.decorationPropsUnlockArray["piano"] = true;
        UserPrefs.Save();
        UserPrefs.totalCoins = 1; UserPrefs.currentLevel = 9; UserPrefs.isSound = true; UserPrefs.isFbFan = false;
        UserPrefs.unlockLevelsArrays = new[] { 9 }; UserPrefs.playerUnlockArray = new bool[4]; UserPrefs.currentChallenge11 = 0;
        UserPrefs.decorationPropsUnlockArray = new System.Collections.Hashtable();

        Host.Setup();
        Host.Start();
        Run("frames 1");
        Assert.Equal((750, 4, false, true, 3), (UserPrefs.totalCoins, UserPrefs.currentLevel, UserPrefs.isSound, UserPrefs.isFbFan, UserPrefs.currentChallenge11));
        Assert.Equal(new[] { 5 }, UserPrefs.unlockLevelsArrays);
        Assert.Equal(new[] { true, false, true, false }, UserPrefs.playerUnlockArray);
        Assert.True((bool)UserPrefs.decorationPropsUnlockArray["piano"]);
        Assert.False((bool)UserPrefs.decorationPropsUnlockArray["Mirror"]);
    }

    [Fact]
    public void ChangeStateKeepsThePreviousStateAndOpensTheStatesPopup()
    {
        Run("frames 1", "click btn_PlayMM BtnOnClick", "frames 1");
        Assert.Equal((M.VEHICLESELECTIONMENU, M.MAINMENU), (State, Game.GetPreviousGameState()));
        Assert.Null(Obj("#Store"));
        Run("click btn_Store BtnOnClick", "frames 1");
        Assert.Equal((M.STORE, M.VEHICLESELECTIONMENU), (State, Game.GetPreviousGameState()));
        Assert.NotNull(Obj("#Store"));
    }

    [Fact]
    public void HealthReachingZeroMeansDeath()
    {
        var npc = new NPCHealth(3);
        var player = new PlayerHealth(20);
        npc.reduceHealth(2);
        Assert.Equal((1, false), (npc.getCurrentHealth(), npc.getDeathStatus()));
        npc.reduceHealth(5);
        player.reduceHealth(20);
        Assert.Equal((0, true, 0, true), (npc.getCurrentHealth(), npc.getDeathStatus(), player.getCurrentHealth(), player.getDeathStatus()));
    }

    [Fact]
    public void MenuScenesStartMenuShowsTheMenuItsStateNames()
    {
        Run("frames 1");
        Game.ChangeState(M.VEHICLESELECTIONMENU);
        Run("scene MenuScene", "frames 1");
        Assert.NotNull(Obj("#PlayerSelectionMenu"));
        Run("click btn_Back BtnOnClick", "frames 1");
        Assert.NotNull(Obj("#MainMenu"));
    }

    [Theory]
    [InlineData("unlock", true)]
    [InlineData("coins", true)]
    [InlineData("free", true)]
    [InlineData("coins", false)]
    public void RewardedVideoGrantsWhatItsSourceAsksOnlyWhenWatched(string source, bool watched)
    {
        if (!watched) GS.AdNetwork.Result = GS.AdResult.Skipped;
        Run("frames 1", "click btn_PlayMM BtnOnClick", "frames 1");
        if (source == "unlock") Run("click #PlayerSelectionMenu onBtnClick 1", "click BuyPopup onBtnClick btn_Yes");
        if (source == "coins") Run("click btn_FreeCoins onBtnClick btn_FreeCoins");
        if (source == "free")
        {
            Run("click btn_Play onBtnClick btn_Play", "frames 1");
            Variables.isFreeModeBtnSource = true;
            UnityAdsHelper.ShowAd("rewardedVideoZone");
            Run("frames 2");
        }
        Assert.True(Saw("ad: rewarded video"));
        Assert.Equal(source == "unlock", UserPrefs.playerUnlockArray[1]);
        Assert.Equal(watched && source == "coins" ? 200 : 0, PlayerPrefs.GetInt("totalCoins", 0));
        Assert.Equal(source == "free", Constants.currentModeType == Constants.ModeType.FREEMODE && State == M.GAMEPLAY && Saw("scene: Jungle"));
    }

    [Fact]
    public void BillingGrantsThePackOnlyWhenPaid()
    {
        Object.Instantiate(Resources.Load("uGUIMenus/SpellMenu"));
        Run("frames 1", "click #SpellMenu onBuyClick");
        Assert.True(Saw("billing: purchase " + GameManager.COINS_AND_GEMS_PACK + " -> not paid"));
        Assert.Equal((0, 0), (UserPrefs.totalCoins, UserPrefs.totalGems));

        GS.BillingService.TestPaid = true;
        Run("click #SpellMenu onBuyClick");
        Assert.Equal((2500, 8), (UserPrefs.totalCoins, UserPrefs.totalGems));
        Assert.Equal((2500, 8), (PlayerPrefs.GetInt("totalCoins", 0), PlayerPrefs.GetInt("totalGems", 0)));
    }

    [Fact]
    public void MenusStepBackAndForthAndPastModeSelectionStartTheCareerLevel()
    {
        UserPrefs.currentLevel = 3;
        UserPrefs.Save();
        Run("frames 1");
        SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
        Run("frames 1");
        Assert.NotNull(Obj("#MainMenu"));
        Run("click btn_PlayMM BtnOnClick", "frames 1", "click btn_Back BtnOnClick", "frames 1");
        Assert.Equal(M.MAINMENU, State);
        Assert.NotNull(Obj("#MainMenu"));
        Assert.Null(Obj("#PlayerSelectionMenu"));
        Run("click btn_PlayMM BtnOnClick", "frames 1", "click btn_Play BtnOnClick", "frames 1", "click btn_Back onBackBtnClick", "frames 1");
        Assert.Equal(M.VEHICLESELECTIONMENU, State);
        Assert.NotNull(Obj("#PlayerSelectionMenu"));
        Run("click btn_Play BtnOnClick", "frames 1");
        Assert.Equal(M.MODESELECTION, State);
        Run("click btn_CareerMode onCareerModeBtnClick", "frames 2");
        Assert.True(Saw("scene: Jungle"));
        Assert.Equal(M.GAMEPLAY, State);
        Assert.Equal((Constants.LevelType.DEER_KILLING, 3), (Constants.currentLevelType, Variables.currentMissionCount));
    }

    [Fact]
    public void ManagerIsMadeOnceKeptAcrossLoadsAndACopyRemovesItself()
    {
        GameManager first = Game;
        Assert.Equal("GameManager", first.name);
        Run("scene MenuScene", "frames 1");
        Assert.Same(first, Game);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        SoundManager placed = Object.FindObjectOfType<SoundManager>();
        Assert.Same(placed, SingeltonBase<SoundManager>.Instance);
        GameManager copy = new GameObject("copy").AddComponent<GameManager>();
        Run("frames 1");
        Assert.True(copy == null);
        Assert.Same(first, Game);
    }
}
