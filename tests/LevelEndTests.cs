/*
 * Plays career levels to their end by sending LevelComplete or LevelFail to the main camera, then
 * follows the end menus and the pause dialog, checking state, time scale, mute and saved prefs.
 * Level writes prefs and enters through StartCareerLevel. End waits 600 frames, enough for the
 * CAMERAROTATION stage to give way to the menu. Ready waits out a reload and closes the new
 * level's target panel, and Mission checks the level that the reload left in play.
 */
using UnityEngine;
using Xunit;
using GS = GameManager.GameState;
using LT = Constants.LevelType;

/// <summary>Level end, the level-complete and level-failed menus, the pause dialog; then their rules.</summary>
public class LevelEndTests : HostTest
{
    /// <summary>
    /// Writes the prefs that the end menus read back: the unlocked level count, the coins and
    /// whether the rating was given. StartCareerLevel saves them again.
    /// </summary>
    static void Level(int level, int unlocked = 1, int coins = 0, bool rated = false)
    {
        UserPrefs.currentLevel = level; UserPrefs.unlockLevelsArrays[0] = unlocked; UserPrefs.totalCoins = coins; UserPrefs.isRatesUS = rated;
        UserPrefs.Save();
        StartCareerLevel(level);
    }
    static void End(string how) => Run("click #MainCamera " + how, "frames 600");
    /// <summary>
    /// loadFrames is 2 after Next, Restart or a free skip and 70 after Retry, followed by the usual
    /// 400 frames for the target panel.
    /// </summary>
    static void Ready(int loadFrames) => Run("frames " + loadFrames, "frames 400", "click LevelTargetHud(Clone) onBtnClick", "frames 2");
    /// <summary>
    /// The end menus mute the SoundManager's AudioSource; closing a menu or going on unmutes it.
    /// </summary>
    static bool Muted => SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().mute;
    static float HudAlpha => Obj("#Hud").GetComponent<CanvasGroup>().alpha;
    static void Mission(int level, LT type, int count)
    {
        Assert.Equal(GS.GAMEPLAY, State);
        Assert.Equal(level, UserPrefs.currentLevel);
        Assert.Equal(type, Constants.currentLevelType);
        Assert.Equal(count, Variables.currentMissionCount);
    }

    [Fact]
    public void LevelCompleteActsOnceThenShowsTheMenu()
    {
        Level(0);
        // A second LevelComplete and a following LevelFail change nothing, because the first call
        // already set CAMERAROTATION, half speed and a disabled PlayerController. 600 frames later
        // only the complete menu exists, and 100 coins are saved from 0.
        Run("click #MainCamera LevelComplete", "click #MainCamera LevelComplete", "click #MainCamera LevelFail");
        Assert.Equal(GS.CAMERAROTATION, State);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(Obj("#Player").GetComponent<PlayerController>().enabled);
        Run("frames 600");
        Assert.Equal(GS.LEVELCOMPLETE, State);
        Assert.NotNull(Obj("#LevelComplete"));
        Assert.Null(Obj("#LevelFail"));
        UserPrefs.Load();
        Assert.Equal(100, UserPrefs.totalCoins);
    }

    [Fact]
    public void LevelCompleteMenuUnlocksThenCloseNextRetryHome()
    {
        Level(0, rated: true);
        End("LevelComplete");
        Assert.True(Muted && Saw("analytics: GamePlay:LevelComplete0"));
        UserPrefs.Load();
        // Completing level 0 with one level unlocked saves two unlocked.
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
        Run("click #LevelComplete onNextBtnClick");
        Ready(2);
        Assert.False(Muted);
        Mission(1, LT.RUNNING_HUMAN_KILLING, 2);
        End("LevelComplete");
        Run("click #LevelComplete onCloseBtnClick");
        Assert.False(Muted);
        // Retry goes through LOADING, hence the longer wait in Ready(70).
        Run("click #LevelComplete onRetryBtnClick");
        Assert.Equal(GS.LOADING, State);
        Ready(70);
        Mission(1, LT.RUNNING_HUMAN_KILLING, 2);
        End("LevelComplete");
        Run("click #LevelComplete onHomeBtnClick", "frames 3");
        Assert.True(Saw("scene: MenuScene"));
        Assert.Equal(GS.MAINMENU, State);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelFailMenuCloseRetryHome()
    {
        Level(0);
        End("LevelFail");
        Assert.Equal(GS.LEVELFAIL, State);
        Assert.True(Muted && Saw("analytics: GamePlay:LevelFailed0"));
        Run("click #LevelFail onRetryBtnClick");
        Ready(70);
        Mission(0, LT.AXEMAN_KILLING, 1);
        End("LevelFail");
        Run("click #LevelFail onHomeBtnClick", "frames 3");
        Assert.Equal(GS.MAINMENU, State);
        Assert.NotNull(Obj("MainMenu(Clone)"));
        StartCareerLevel(0);
        End("LevelFail");
        Run("click #LevelFail onCloseBtnClick", "frames 1");
        Assert.False(Muted);
        Assert.Null(Obj("#LevelFail"));
    }

    [Fact]
    public void PauseDialogResumeCancelRestartHome()
    {
        Level(0);
        Run("click Manager pauseGame", "frames 1");
        Assert.Equal(GS.PAUSEMENU, State);
        Assert.True(Time.timeScale == 0 && Variables.isPaused && HudAlpha == 0);
        Assert.NotNull(Obj("#LevelExit"));
        Assert.True(Obj("PopupBackground(Clone)").activeSelf);
        Run("click btn_Resume BtnOnClick", "frames 1");
        Assert.True(State == GS.GAMEPLAY && Time.timeScale == 1 && HudAlpha == 1 && Obj("#LevelExit") == null);
        Assert.False(Obj("PopupBackground(Clone)").activeSelf);
        Run("click Manager pauseGame", "frames 1", "click btn_Cancel BtnOnClick", "frames 1");
        Assert.True(State == GS.GAMEPLAY && !Variables.isPaused && HudAlpha == 1);
        // Zeroed by hand so the Mission check after Restart shows the count reloaded to 1; going
        // home afterwards leaves it at 0.
        Variables.currentMissionCount = 0;
        Run("click Manager pauseGame", "frames 1", "click btn_Restart BtnOnClick");
        Ready(2);
        Mission(0, LT.AXEMAN_KILLING, 1);
        Run("click Manager pauseGame", "frames 1", "click btn_Home BtnOnClick", "frames 3");
        Assert.Equal(GS.MAINMENU, State);
        Assert.Equal(0, Variables.currentMissionCount);
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        // Level 0 with one unlocked gave 2 in the test above; with 3 unlocked the count stays 3.
        Level(0, 3);
        End("LevelComplete");
        UserPrefs.Load();
        Assert.Equal(3, UserPrefs.unlockLevelsArrays[0]);
    }

    [Fact]
    public void Level17UnlocksNothingAndNextGoesToTheMenus()
    {
        // With level 17 and 18 unlocked, nothing more is unlocked, Next returns to MenuScene and
        // the current level stays 17.
        Level(17, 18);
        End("LevelComplete");
        Run("click #LevelComplete onNextBtnClick", "frames 3");
        Assert.Equal(GS.MAINMENU, State);
        Assert.True(Saw("scene: MenuScene"));
        UserPrefs.Load();
        Assert.Equal(18, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(17, UserPrefs.currentLevel);
    }

    /// <summary>
    /// A skip is free when the level index is below the unlocked count (0 &lt; 1) and goes straight
    /// on to level 1. At level 1 with 1 unlocked it needs 50 coins: 50 opens LEVELSKIP and 49 gives
    /// OUTOFCOINS, and in neither case has the level or the coin total changed yet.
    /// </summary>
    [Theory]
    [InlineData(0, 0, GS.GAMEPLAY)]
    [InlineData(1, 50, GS.LEVELSKIP)]
    [InlineData(1, 49, GS.OUTOFCOINS)]
    public void SkipIsFreeUpToTheUnlockedCountElseCosts50Coins(int level, int coins, GS state)
    {
        Level(level, 1, coins);
        End("LevelFail");
        Run("click #LevelFail onSkipBtnClick", "frames 2");
        Assert.Equal(state, State);
        Assert.Equal(state == GS.GAMEPLAY ? level + 1 : level, UserPrefs.currentLevel);
        Assert.Equal(coins, UserPrefs.totalCoins);
        if (state == GS.GAMEPLAY) Mission(1, LT.RUNNING_HUMAN_KILLING, 2);
        else Assert.Null(Obj("#LevelFail"));
    }

    [Fact]
    public void RateUsTakesTheThirdCompletionsMenu()
    {
        // Each retry replays level 0 with rated left false, so the third completion shows RateUs
        // instead of the complete menu and resets rateCount to 0.
        Level(0);
        for (int i = 1; i <= 3; i++)
        {
            End("LevelComplete");
            Assert.Equal(i < 3 ? GS.LEVELCOMPLETE : GS.RATEUS, State);
            if (i < 3) { Run("click #LevelComplete onRetryBtnClick"); Ready(70); }
        }
        Assert.NotNull(Obj("RateUs(Clone)"));
        Assert.Null(Obj("#LevelComplete"));
        Assert.Equal(0, Variables.rateCount);
    }
}
