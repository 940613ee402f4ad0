/*
 * Runs the career input from career.txt to the level-complete state. It then restarts the host on
 * the same preferences and checks that the next level is unlocked.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start: the example's career input, run twice against one prefs file.</summary>
public class StartTests : HostTest
{
    [Fact]
    public void CareerInputReachesLevelCompleteAndTheNextRunSeesLevelOneUnlocked()
    {
        // The input file is read from the test's output directory.
        string[] input = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "career.txt"));
        Run(input);
        Assert.True(Saw("scene: Jungle"));
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
        Assert.NotNull(Obj("#LevelComplete"));

        // Setup and Start restart the host, but UserPrefs keeps the unlock value written by the
        // first run.
        Host.Setup();
        Host.Start();
        Run("frames 1");
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
    }
}
