/*
 * Drives scripted scenes and checks how creatures react to the player entering and leaving their
 * trigger zones, which bools each animator state clears, how the tutorial advances and stays
 * finished, and how wild animals time their hits and calls. Each test starts a level or scene,
 * feeds trigger, input and frame steps through Run, and reads back creature members, animator
 * bools and the logged lines. Most checks compare several values at once by joining or pairing
 * them, so one assertion covers a whole reaction.
 */
using UnityEngine;
using Xunit;

/// <summary>Creatures' AI and triggers, animator behaviours, the tutorial; and their rules.</summary>
public class NpcTests : PlayTest
{
    /// <summary>
    /// Joins values with spaces so several members fit in one Assert.Equal; bools print as "True"
    /// or "False" through ToString.
    /// </summary>
    static string Joined(params object[] v) => string.Join(" ", v);
    /// <summary>
    /// True when the object's forward axis points within 1 degree of the player, which shows it has
    /// turned to face the player.
    /// </summary>
    static bool Faces(string o) => Vector3.Angle(Obj(o).transform.forward, Pos("#Player") - Pos(o)) < 1;

    [Fact]
    public void CreaturesFleeChaseAttackAndShootByTheirTriggers()
    {
        StartCareerLevel(0);
        Assert.Equal("8 5 5 9", Joined(Mem("Population/Deer", "Speed"), Mem("COW", "Speed"), Mem("Population/RunningHuman", "Speed"), Mem("Population/Crocodile", "Speed")));
        Assert.Same(Snake, Mem("Population/Wolf", "Target"));
        // Entering the deer's outer zone makes it flee: it runs and heads for a point tagged
        // AnimalMovingPoints.
        Run("enter Population/Deer/OuterTrigger #Player");
        Assert.Equal("True True", Joined(AnimatorBool("Population/Deer", "Run"), Mem("Population/Deer", "RunAway")));
        Assert.Equal("AnimalMovingPoints", ((GameObject)Mem("Population/Deer", "Target")).tag);
        // Leaving stops the deer's flight, while the goat's front zone and the buffalo reaching a
        // moving point each give that creature a new target.
        Run("exit Population/Deer/OuterTrigger #Player", "enter Population/Goat/FrontTrigger #Player", "enter Population/Buffalo MovingPoint0");
        Assert.Equal("False False", Joined(AnimatorBool("Population/Deer", "Run"), Mem("Population/Deer", "RunAway")));
        Assert.NotNull(Mem("Population/Goat", "Target"));
        Assert.NotNull(Mem("Population/Buffalo", "Target"));
        Run("enter Population/RunningHuman MovingPoint1");
        Assert.NotNull(Mem("Population/RunningHuman", "Target"));
        Run("enter Population/RunningHuman/ActiveTrigger #Player");
        Assert.Equal("True True", Joined(AnimatorBool("Population/RunningHuman", "Run"), Mem("Population/RunningHuman", "RunAway")));
        // The outer zone sets chasing and the inner zone sets attacking; the extra frame lets the
        // wolf turn and play its call.
        Run("enter Population/Wolf/OuterTrigger #Player", "enter Population/Wolf/InnerTrigger #Player", "stay Population/Wolf/InnerTrigger #Player", "frames 1");
        Assert.Equal("True True True", Joined(Mem("Population/Wolf", "MoveTowardsPlayer"), Mem("Population/Wolf", "AttackPlayer"), AnimatorBool("Population/Wolf", "Attack")));
        Assert.True(Saw("sound: GamePlayEffects wolf"));
        Assert.True(Faces("Population/Wolf"));
        Run("exit Population/Wolf/InnerTrigger #Player", "exit Population/Wolf/OuterTrigger #Player");
        Assert.Equal("False False True", Joined(Mem("Population/Wolf", "AttackPlayer"), Mem("Population/Wolf", "MoveTowardsPlayer"), AnimatorBool("Population/Wolf", "Idle")));
        // The hunter fires and the axe man attacks on their own triggers, and after one frame both
        // face the player.
        Run("enter Population/Hunter/FireTrigger #Player", "enter AxeMan/AttackTrigger #Player", "frames 1");
        Assert.True(AnimatorBool("Population/Hunter", "Fire"));
        Assert.True(Faces("Population/Hunter") && Faces("AxeMan"));
        Run("exit Population/Hunter/FireTrigger #Player");
        Assert.False(AnimatorBool("Population/Hunter", "Fire"));
        // A wild animal whose animator and rig are left unset takes its own.
        GameObject bear = new GameObject("Bear");
        // The bare object gets an Animator and a child carrying an AIRig, so WildNPC has to find
        // both itself when it is added.
        bear.AddComponent<Animator>();
        new GameObject("AI").AddComponent<RAIN.Core.AIRig>().transform.SetParent(bear.transform);
        WildNPC wild = bear.AddComponent<WildNPC>();
        Assert.True(wild.anim.GetBool("Idle") && wild.rig != null && wild.obj != null);
    }

    [Theory]
    [InlineData("Bite", "Idle")]
    [InlineData("BiteFalse", "BiteHigh BiteLow")]
    [InlineData("Death", "Death Run Attack")]
    [InlineData("Idle", "GetHit BiteLow BiteHigh Coil RunHumanAttack")]
    [InlineData("WalkForNPC", "Run")]
    [InlineData("setRunTrue", "BiteLow BiteHigh Walk Swim GetHit")]
    public void AnimatorStatesClearTheirBools(string behaviour, string cleared)
    {
        string[] all = { "Idle", "BiteHigh", "BiteLow", "Death", "Run", "Attack", "GetHit", "Coil", "RunHumanAttack", "Walk", "Swim" };
        Run("scene Jungle", "frames 1");
        Animator anim = Obj("Population/Loin").GetComponent<Animator>();
        foreach (string b in all) anim.SetBool(b, true);
        Run("state Population/Loin " + behaviour);
        // Padding with spaces matches whole names only. For "BiteFalse" the cleared list "
        // BiteHigh BiteLow " contains " BiteLow ", so that bool must read false, while every bool
        // not named stays true.
        foreach (string b in all) Assert.Equal(!(" " + cleared + " ").Contains(" " + b + " "), anim.GetBool(b));
    }

    [Fact]
    public void TutorialAdvancesOnStickAndAttackThenEndsSaved()
    {
        StartCareerLevel(0);
        Assert.True(Obj("Popup1").activeSelf);
        // Moving the stick logs the analytics event and moves the tutorial to step 2, swapping the
        // first popup for the second.
        Run("stick 0 1", "frames 1");
        Assert.True(Saw("analytics: Tutorial:JoystickMoved"));
        Assert.Equal((2, false, true), (UserPrefs.tutorialLevel, Obj("Popup1").activeSelf, Obj("Popup2").activeSelf));
        Run("stick 0 0", "frames 1", "click #Player MeleeAttack");
        Assert.Equal((3, true, true), (UserPrefs.tutorialLevel, UserPrefs.tutorialDone, Obj("Popup3").activeSelf));
        // Clearing the flag in memory and reloading brings it back, so finishing the tutorial also
        // saved it.
        UserPrefs.tutorialDone = false;
        UserPrefs.Load();
        Assert.True(UserPrefs.tutorialDone);
        Run("frames 250");
        Assert.Null(Obj("Tutorial"));
    }

    [Fact]
    public void TutorialAdvancesOnItsTimersAndClicksAndStaysAwayOnceDone()
    {
        StartCareerLevel(3);
        // After 470 frames the first popup is still up; the next 20 frames bring step 2 on the
        // timer alone.
        Run("frames 470");
        Assert.True(Obj("Popup1").activeSelf);
        Run("frames 20");
        Assert.Equal((2, true), (UserPrefs.tutorialLevel, Obj("Popup2").activeSelf));
        Run("click Tutorial onClick");
        Assert.Equal((true, true), (UserPrefs.tutorialDone, Obj("Popup3").activeSelf));

        // After a restart the finished tutorial stays inactive, and stick and attack input no
        // longer raise an exception.
        Host.Setup();
        Host.Start();
        StartCareerLevel(3);
        Assert.False(Obj("Tutorial").activeInHierarchy);
        Run("stick 0 1", "click #Player MeleeAttack", "frames 1");
        Assert.False(Saw("exception"));
    }

    [Fact]
    public void WildAnimalsHitEvery2sInRangeAndCallEvery5s()
    {
        // Counts exact wolf-call lines, so partial matches are not counted.
        int Calls() => EngineHost.Lines.FindAll(l => l == "sound: GamePlayEffects wolf").Count;
        StartCareerLevel(0);
        Run("enter Population/Wolf/InnerTrigger #Player", "frames 1");
        // Entering the inner zone hits at once. The counts place the second hit after 116 frames
        // but by 126.
        Assert.Equal(1, Hits(1, 0.14f));
        Run("frames 115");
        Assert.Equal(1, Hits(1, 0.14f));
        Run("frames 10");
        Assert.Equal(2, Hits(1, 0.14f));
        Run("frames 500", "exit Population/Wolf/InnerTrigger #Player");
        // At 120 frames per hit and 300 per call, hits at frames 1, 121, 241, 361, 481 and 601
        // give 6, and calls at 1, 301 and 601 give 3.
        Assert.Equal(6, Hits(1, 0.14f));
        Assert.Equal(3, Calls());
        Run("frames 300");
        // Once the player has left the zone, 300 more frames add neither hits nor calls.
        Assert.Equal((6, 3), (Hits(1, 0.14f), Calls()));
        Near(Obj("Population/Wolf"));
        Run("enter Population/Wolf/InnerTrigger #Player", "frames 1", "click #Player MeleeAttack", "click #Player reduceHealth",
            "click #Player reduceHealth", "click #Player reduceHealth", "frames 240");
        // Back in range, these clicks and 240 frames add only one hit.
        Assert.Equal(7, Hits(1, 0.14f));
    }

    [Fact]
    public void WildAnimalsChaseOnlyOnLandAndIgnoreADeadPlayer()
    {
        StartCareerLevel(0);
        // While the player touches water, entering the bear's outer zone never sets chasing, so
        // the member stays null.
        Run("stick 0 1", "touch #Player Water", "enter Population/Bear/OuterTrigger #Player");
        Assert.Null(Mem("Population/Bear", "MoveTowardsPlayer"));
        Run("touch #Player Land", "enter Population/Bear/OuterTrigger #Player");
        Assert.Equal(true, Mem("Population/Bear", "MoveTowardsPlayer"));
        // An empty health bar marks the player as dead: the bear neither attacks nor calls, and it
        // stays idle.
        Obj("PlayerHealthBar").GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
        Run("enter Population/Bear/InnerTrigger #Player", "stay Population/Bear/InnerTrigger #Player", "frames 200");
        Assert.Null(Mem("Population/Bear", "AttackPlayer"));
        Assert.True(AnimatorBool("Population/Bear", "Idle"));
        Assert.False(Saw("sound: GamePlayEffects bear"));
    }
}
