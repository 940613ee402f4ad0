/*
 * Checks saved preferences, game-state changes and billing by running the game's own code in a
 * host that can be restarted. The prefs test saves known values, overwrites them in memory, then
 * restarts the host to prove they are loaded back. The state tests click menu buttons and read the
 * current and previous state and which popup exists. The billing test marks payment as succeeded
 * and checks that the pack reaches both the live totals and the stored prefs.
 */
using UnityEngine;
using Xunit;
using GameServices;
using GS = GameManager.GameState;

/// <summary>The rules of the saved prefs, the game and menu states and billing, through the game's own code.</summary>
public class RulesTests : HostTest
{
    /// <summary>
    /// Shortcut to the GameManager singleton, used to read the previous state and to change state
    /// directly.
    /// </summary>
    static GameManager Game => SingeltonBase<GameManager>.Instance;

    [Fact]
    public void UserPrefsSavedComeBackAfterARestart()
    {
        UserPrefs.totalCoins = 750; UserPrefs.currentLevel = 4; UserPrefs.isSound = false; UserPrefs.isFbFan = true;
        UserPrefs.unlockLevelsArrays[0] = 5; UserPrefs.playerUnlockArray[2] = true; UserPrefs.currentChallenge11 = 3;
        UserPrefs.decorationPropsUnlockArray["piano"] = true;
        UserPrefs.Save();
        // Overwriting every saved field, and swapping in fresh arrays and a new table, means
        // matching values after the restart can only come from the load.
        UserPrefs.totalCoins = 1; UserPrefs.currentLevel = 9; UserPrefs.isSound = true; UserPrefs.isFbFan = false;
        UserPrefs.unlockLevelsArrays = new[] { 9 }; UserPrefs.playerUnlockArray = new bool[4]; UserPrefs.currentChallenge11 = 0;
        UserPrefs.decorationPropsUnlockArray = new System.Collections.Hashtable();

        Host.Setup();
        Host.Start();
        Run("frames 1");
        Assert.Equal((750, 4, false, true, 3), (UserPrefs.totalCoins, UserPrefs.currentLevel, UserPrefs.isSound, UserPrefs.isFbFan, UserPrefs.currentChallenge11));
        Assert.Equal(new[] { 5 }, UserPrefs.unlockLevelsArrays);
        // Index 0 comes back true as well, though only index 2 is set here.
        Assert.Equal(new[] { true, false, true, false }, UserPrefs.playerUnlockArray);
        Assert.True((bool)UserPrefs.decorationPropsUnlockArray["piano"]);
        // Mirror reads false rather than missing; a null entry would make the bool cast throw.
        Assert.False((bool)UserPrefs.decorationPropsUnlockArray["Mirror"]);
    }

    [Fact]
    public void ChangeStateKeepsThePreviousStateAndOpensTheStatesPopup()
    {
        Run("frames 1", "click btn_PlayMM BtnOnClick", "frames 1");
        // Each change of state records the one it replaced; the store popup is only created when
        // its state is entered.
        Assert.Equal((GS.VEHICLESELECTIONMENU, GS.MAINMENU), (State, Game.GetPreviousGameState()));
        Assert.Null(Obj("#Store"));
        Run("click btn_Store BtnOnClick", "frames 1");
        Assert.Equal((GS.STORE, GS.VEHICLESELECTIONMENU), (State, Game.GetPreviousGameState()));
        Assert.NotNull(Obj("#Store"));
    }

    [Fact]
    public void MenuScenesStartMenuShowsTheMenuItsStateNames()
    {
        Run("frames 1");
        // The state is set before MenuScene loads, so the scene's start has to pick the matching
        // menu; Back then returns to the main menu.
        Game.ChangeState(GS.VEHICLESELECTIONMENU);
        Run("scene MenuScene", "frames 1");
        Assert.NotNull(Obj("#PlayerSelectionMenu"));
        Run("click btn_Back BtnOnClick", "frames 1");
        Assert.NotNull(Obj("#MainMenu"));
    }

    [Fact]
    public void BillingGrantsThePackWhenPaid()
    {
        StartCareerLevel(0);
        BillingService.TestPaid = true;
        // A spell with no charge opens the spell menu, and buying from it with payment marked as
        // done grants the coin and gem pack.
        Run("click #Player SpellAttack 0", "frames 1", "click SpellMenu(Clone) onBuyClick");
        Assert.Equal((2500, 8), (UserPrefs.totalCoins, UserPrefs.totalGems));
        Assert.Equal((2500, 8), (PlayerPrefs.GetInt("totalCoins", 0), PlayerPrefs.GetInt("totalGems", 0)));
    }
}
