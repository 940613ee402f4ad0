/*
 * Runs the Jungle scene from host input lines and checks what gameplay leaves behind: positions,
 * animator flags, health bars, labels, mission counts and game state. PlayTest adds lookups shared
 * with the NPC tests and two ways into a level. Menus stops with the career target panel still
 * open, while HostTest's StartCareerLevel also waits that panel out and closes it. Each test
 * starts from the fresh host and reset statics of HostTest's constructor, then alternates Run
 * lines with reads. A read after "frames n" depends on those frames having passed, so the order of
 * the lines is part of what is tested.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Helpers for the Jungle tests (GameplayTests, NpcTests).</summary>
public abstract class PlayTest : HostTest
{
    /// <summary>
    /// Each helper resolves its object through EngineHost.Resolve on every call, so a destroyed or
    /// replaced object is seen at once; "#Player" is the snake.
    /// </summary>
    protected static GameObject Snake => Obj("#Player");
    protected static Vector3 Pos(string o) => Obj(o).transform.position;
    protected static bool AnimatorBool(string o, string p) => Obj(o).GetComponent<Animator>().GetBool(p);
    protected static float Fill(string o) => Obj(o).GetComponent<Image>().fillAmount;
    protected static float Alpha => Obj("HUD").GetComponent<CanvasGroup>().alpha;
    protected static string Label(string o) => Obj(o).GetComponent<Text>().text;
    /// <summary>
    /// Counts the components of type T that FindObjectsOfType returns, whatever their objects are
    /// named.
    /// </summary>
    protected static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;
    /// <summary>
    /// Reads one item of the AI working memory on the object's "AI" child; a missing item gives
    /// null, because TryGetValue leaves v at its default.
    /// </summary>
    protected static object Mem(string o, string item)
    {
        Obj(o + "/AI").GetComponent<RAIN.Core.AIRig>().AI.WorkingMemory.Items.TryGetValue(item, out object v);
        return v;
    }
    /// <summary>Through the menus into level n, career or free; the career target panel still open.</summary>
    protected static void Menus(int level, bool free)
    {
        // Free mode opens without the video-ad question only past six unlocked levels (see
        // MenuTests), so free saves 7 while career saves 1.
        UserPrefs.currentLevel = level;
        UserPrefs.unlockLevelsArrays[0] = free ? 7 : 1;
        // The menu clicks read the prefs back from the file, so the values must be written before
        // them.
        UserPrefs.Save();
        Run("frames 1", "click btn_PlayMM BtnOnClick", "frames 1", "click btn_Play onBtnClick btn_Play", "frames 1",
            free ? "click btn_FreeMode onFreeModeBtnClick" : "click btn_CareerMode onCareerModeBtnClick", "frames 2");
    }
    /// <summary>Puts a creature one unit ahead of the snake, or 30 units away.</summary>
    protected static void Near(GameObject o, bool near = true) =>
        o.transform.position = Snake.transform.position + Snake.transform.forward * (near ? 1 : 30);
    /// <summary>
    /// Turns a health-bar drop into a count of hits, for example from 1 down to a fill of 0.72 at
    /// 0.14 per hit: (1 - 0.72) / 0.14 = 2.
    /// </summary>
    protected static int Hits(float from, float damage) => Mathf.RoundToInt((from - Fill("PlayerHealthBar")) / damage);
}

/// <summary>Gameplay in the Jungle: level setup, the target panel, moving, attacks, kills, the player's death; then the rules they rest on.</summary>
public class GameplayTests : PlayTest
{
    /// <summary>
    /// Both modes load level 3. Career fills Level3(Clone) with three children and free mode fills
    /// FreeMode(Clone) with eighteen; the ?. and ?? 0 turn the container that the other mode lacks
    /// into a count of 0.
    /// </summary>
    [Theory, InlineData(false), InlineData(true)]
    public void LevelSetupPlacesThePlayerSpawnsTheLevelAndWakesNearCreatures(bool free)
    {
        Menus(3, free);
        Assert.Equal(new Vector3(30, 0, 0), Pos("#Player"));
        Assert.True(Saw("analytics: GamePlay:LevelStart3"));
        Assert.Same(Snake.transform.Find("EmptyBody"), Obj("Main Camera").GetComponent<SmoothFollow>().target);
        Assert.True(Obj("#Joystick").GetComponent<EasyMobileJoystick>().enableJoyStick);
        // Creatures near the spawn get their Animator enabled at setup, while FarDeer's stays
        // disabled.
        Assert.True(Obj("Population/Bear").GetComponent<Animator>().enabled);
        Assert.False(Obj("FarDeer").GetComponent<Animator>().enabled);
        Assert.False(Obj("ShoutingMan").activeSelf);
        Assert.Equal(free ? 0 : 3, Obj("Level3(Clone)")?.transform.childCount ?? 0);
        Assert.Equal(free ? 18 : 0, Obj("FreeMode(Clone)")?.transform.childCount ?? 0);
        // The Deer under Population is active only in free mode.
        Assert.Equal(free, Obj("Population").transform.Find("Deer").gameObject.activeSelf);
        // After 60 frames and the Manager's AIRigEnabled message, the HUD shows only in free mode;
        // in career the target panel is still open and the HUD alpha is 0.
        Run("frames 60", "click Manager AIRigEnabled");
        Assert.Equal(free ? 1 : 0, Alpha);
        Assert.False(Obj("Main Camera").GetComponent<Radar>().enabled);
        Assert.True(Obj("AIRig2").activeSelf);
    }

    /// <summary>
    /// Times the level target panel: it is absent 110 frames after the menus and shows an empty
    /// label with time still running 12 frames later. It then types its text and stops time until
    /// its button is pressed.
    /// </summary>
    [Fact]
    public void TargetPanelTypesTheMissionStopsTimeAndItsButtonStartsTheLevel()
    {
        Menus(0, false);
        Assert.NotNull(Obj("Camera Previews/Preview0").GetComponent<Camera>());
        Assert.Null(Obj("Camera Previews/Preview1").GetComponent<Camera>());
        Assert.False(Obj("Preview0").transform.Find("NightPreview").gameObject.activeSelf);
        Run("frames 110");
        Assert.Null(Obj("#LevelTargetHud"));
        Run("frames 12");
        Assert.Equal(("", 1f), (Label("lbl_Target"), Time.timeScale));
        // A frame of half a second before the first letter: the typing still goes on, a letter each 0.3 s.
        EngineHost.Frame(0.5f);
        // Once the text is fully typed, time is stopped and the HUD is hidden until the panel's
        // button is clicked.
        Run("frames 250");
        Assert.Equal("Kill 1 Axeman", Label("lbl_Target"));
        Assert.Equal((0f, 0f), (Time.timeScale, Alpha));
        Run("click #LevelTargetHud onBtnClick", "frames 1");
        Assert.Equal((1f, 1f), (Time.timeScale, Alpha));
        Assert.Null(Obj("Camera Previews"));
        Assert.Null(Obj("#LevelTargetHud"));
        Assert.True(Obj("Popup1").activeInHierarchy);
    }

    /// <summary>
    /// Full forward stick for 60 frames takes the snake from z 0 to 15, and the diagonal stick (1,
    /// 1) turns it to 45 degrees. The camera's myDistance sits near 24.4 while moving and settles
    /// near 28 after 240 idle frames.
    /// </summary>
    [Fact]
    public void StickMovesAndTurnsTheSnakeAndTheCameraFollows()
    {
        StartCareerLevel(0);
        SmoothFollow follow = Obj("Main Camera").GetComponent<SmoothFollow>();
        Run("stick 0 1", "frames 60");
        Assert.Equal(15, Pos("#Player").z, 1);
        Run("stick 1 1", "frames 60");
        Assert.Equal(45, Snake.transform.eulerAngles.y, 1);
        Assert.InRange(follow.myDistance, 24.4f, 24.5f);
        Run("stick 0 0", "frames 240");
        Assert.True(AnimatorBool("#Player", "Idle"));
        Assert.InRange(follow.myDistance, 28f, 28.1f);
        // At rest the camera stands SmoothFollow.distance from the EmptyBody child it follows, to
        // two decimals.
        Assert.Equal(SmoothFollow.distance, Vector3.Distance(Pos("Main Camera"), Pos("EmptyBody")), 2);
        // SetCameraAngle turns EmptyBody, not the snake itself, to 180 degrees locally.
        Run("click \"Main Camera\" SetCameraAngle");
        Assert.Equal(180, Obj("EmptyBody").transform.localEulerAngles.y, 1);
    }

    /// <summary>
    /// Level 1's runners take two hits. Each reduceHealth is the attack's hit message sent
    /// directly; the first halves the enemy bar (1 to 0.5) and leaves two claw effects.
    /// </summary>
    [Fact]
    public void AttackOnRunningHumansHitsCarriesThrowsAndBleeds()
    {
        StartCareerLevel(1);
        // Sends the attack's messages by hand instead of waiting on animation; after Jump the
        // BoxCollider centre is above 0.6.
        Run("click #Player MeleeAttack", "click #Player playAttackSound", "click #Player Jump", "frames 10");
        Assert.True(AnimatorBool("#Player", "RunHumanAttack"));
        Assert.True(Saw("sound: GamePlayEffects attackSound"));
        Assert.True(Snake.GetComponent<BoxCollider>().center.y > 0.6f);
        Run("click #Player reduceHealth", "frames 1");
        Assert.Equal(2, Object.FindObjectsOfType<DestroyPaticles>().Count(d => d.name == "ClawEffect(Clone)"));
        Assert.Equal(0.5, Fill("EnemyHealthBar"), 2);
        // After detaching, one human has no parent and the other hangs under
        // RunningManPositionAfterAttack; the names are sorted so that the order FindObjectsOfType
        // returns does not matter.
        Run("click #Player reduceHealth", "click #Player DeattachRunnigManAndAddForce", "frames 1");
        Assert.Equal(new[] { "-", "RunningManPositionAfterAttack" },
            Object.FindObjectsOfType<HumansNPC>().Select(h => h.transform.parent?.name ?? "-").OrderBy(n => n));
        Run("click #Player ShowBlood", "frames 90");
        // 90 frames after ShowBlood no HumansNPC is left, while two setModelTexture objects
        // remain.
        Assert.Equal((2, 0), (Count<setModelTexture>(), Count<HumansNPC>()));
        // Home, then free mode with the career tutorial waiting at its attack step: the attack ends and frees the snake.
        Run("frames 600", "click #LevelComplete onHomeBtnClick", "frames 3");
        UserPrefs.tutorialLevel = 2;
        Menus(1, true);
        Run("frames 60", "click #Player MeleeAttack", "frames 300");
        // The free-mode attack with the tutorial at step 2 must not log an exception or error
        // line, and it must end with isAttack cleared.
        Assert.False(Saw("exception:") || Saw("error:"));
        Assert.False(Snake.GetComponent<PlayerController>().isAttack);
    }

    /// <summary>
    /// Level 3's target takes three hits, each removing a third of the enemy bar, and the third hit
    /// ends the mission. Every child of Level3(Clone) is then untagged, parked at (0, 0, -100),
    /// flagged dead and has its AI rig disabled.
    /// </summary>
    [Fact]
    public void KilledTargetsDieByTagCountDownTheMissionAndAreCleared()
    {
        StartCareerLevel(3);
        Run("click #Player MeleeAttack", "click #Player reduceHealth", "frames 1");
        Assert.True(Obj("EnemyHealthPanel").activeSelf);
        Assert.Equal(2 / 3f, Fill("EnemyHealthBar"), 2);
        Run("click #Player reduceHealth", "click #Player reduceHealth", "frames 1");
        Assert.Equal((0, "0", GameManager.GameState.CAMERAROTATION), (Variables.currentMissionCount, Label("lbl_KillCount"), State));
        Assert.False(Obj("EnemyHealthPanel").activeSelf);
        foreach (Transform deer in Obj("Level3(Clone)").transform)
        {
            Assert.Equal(("Untagged", new Vector3(0, 0, -100)), (deer.tag, deer.position));
            Assert.True(deer.GetComponent<Animator>().GetBool("Death"));
            Assert.False(deer.GetComponentInChildren<RAIN.Core.AIRig>().enabled);
        }
        // Blood appears within 130 frames; 1500 frames later the dead are gone and Level3(Clone)
        // has no children.
        Run("frames 130");
        Assert.NotNull(Obj("BloodSplat(Clone)"));
        Run("frames 1500");
        Assert.Equal(0, Obj("Level3(Clone)").transform.childCount);
    }

    /// <summary>
    /// A gunshot takes 0.01 of the health bar and one wolf bite 0.14 more (0.99 to 0.85). Left in
    /// the trigger, the player reaches 0 within 900 frames, yet the state stays GAMEPLAY while the
    /// death animation plays and turns to LEVELFAIL only within the next 1000 frames.
    /// </summary>
    [Fact]
    public void GunshotsAndAnimalBitesKillThePlayerAndTheLevelFails()
    {
        StartCareerLevel(0);
        Run("click Population/Hunter PlayGunShotEffect", "frames 40");
        Assert.Equal(0.99, Fill("PlayerHealthBar"), 3);
        Assert.True(Saw("sound: GamePlayEffects GunShot"));
        Assert.True(Obj("Population/Hunter/GunShot").GetComponent<ParticleSystem>().isPlaying);
        Run("enter Population/Wolf/InnerTrigger #Player", "frames 1");
        Assert.Equal(0.85, Fill("PlayerHealthBar"), 3);
        Run("frames 900");
        Assert.Equal((0f, true, GameManager.GameState.GAMEPLAY), (Fill("PlayerHealthBar"), Variables.isDead, State));
        Assert.True(AnimatorBool("#Player", "Death"));
        Run("frames 1000");
        Assert.Equal(GameManager.GameState.LEVELFAIL, State);
        Assert.NotNull(Obj("#LevelFail"));
    }

    /// <summary>
    /// One bite costs 0.14 of the bar on level 0 and 0.22 on level 2. At those rates level 0 needs
    /// 8 bites to empty the bar (7 × 0.14 = 0.98 leaves some) and level 2 needs 5.
    /// </summary>
    [Theory, InlineData(0, 0.14), InlineData(2, 0.22)]
    public void PlayerDamagePerHitDependsOnTheLevel(int level, double damage)
    {
        StartCareerLevel(level);
        Run("enter Population/Bear/InnerTrigger #Player", "frames 1");
        Assert.Equal(1 - damage, Fill("PlayerHealthBar"), 3);
    }

    /// <summary>
    /// time is the attack's movement lock in seconds at 60 frames each. For Coil, 4.9 × 60 = 294,
    /// so after 288 frames of forward stick the snake is still at z 0, and after 300 it has moved.
    /// Level 0 places a running human ahead to get Coil.
    /// </summary>
    [Theory, InlineData(0, "Coil", 4.9), InlineData(1, "RunHumanAttack", 2.8), InlineData(3, "Bite", 0)]
    public void AttackIsChosenByNearbyTagsAndLocksMovementForItsTime(int level, string attack, double time)
    {
        StartCareerLevel(level);
        if (level == 0) Near(Obj("Population/RunningHuman"));
        Run("click #Player MeleeAttack");
        // Bite picks BiteHigh or BiteLow, so the expected lock is read from whichever flag is set:
        // 1.2 s for high and 0.7 s for low.
        if (attack == "Bite") time = AnimatorBool("#Player", "BiteHigh") ? 1.2 : AnimatorBool("#Player", "BiteLow") ? 0.7 : -1;
        else Assert.True(AnimatorBool("#Player", attack));
        Run("stick 0 1", $"frames {(int)(time * 60) - 6}");
        Assert.Equal(0, Pos("#Player").z, 3);
        Run("frames 12");
        Assert.True(Pos("#Player").z > 0);
    }

    /// <summary>
    /// On level 2 a first attack slows time to between 0.6 and 1. After two hits, a second attack
    /// sets 0.3 and turns EmptyBody to 100 degrees; both return to normal (1 and 0) only once the
    /// snake moves and touches Land.
    /// </summary>
    [Fact]
    public void AnimalHitsSlowTimeAndTurnTheBodyUntilTheSnakeMovesAgain()
    {
        StartCareerLevel(2);
        Run("click #Player MeleeAttack");
        Assert.InRange(Time.timeScale, 0.6f, 1f);
        Run("click #Player reduceHealth", "click #Player reduceHealth", "click #Player MeleeAttack");
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(100, Obj("EmptyBody").transform.localEulerAngles.y, 1);
        Run("frames 300", "stick 0 1", "touch #Player Land");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Obj("EmptyBody").transform.localEulerAngles.y, 1);
    }

    /// <summary>
    /// With the second wolf of Level2(Clone) sent 30 units off and the hunter placed ahead, three
    /// hits leave the mission at 1 and the level in play. Once that wolf is brought one unit ahead,
    /// three more hits take the count to 0 and end the level.
    /// </summary>
    [Fact]
    public void CareerCountsOnlyKillsOfTheLevelsTarget()
    {
        StartCareerLevel(2);
        Transform wolves = Obj("Level2(Clone)").transform;
        Near(wolves.GetChild(1).gameObject, false);
        Near(Obj("Population/Hunter"));
        Run("click #Player MeleeAttack", "click #Player reduceHealth", "click #Player reduceHealth", "frames 1");
        Assert.Equal((2, "2"), (Variables.currentMissionCount, Label("lbl_KillCount")));
        Run("click #Player reduceHealth", "frames 1");
        Assert.Equal((1, "1", GameManager.GameState.GAMEPLAY), (Variables.currentMissionCount, Label("lbl_KillCount"), State));
        Near(wolves.GetChild(1).gameObject);
        Run("click #Player reduceHealth", "click #Player reduceHealth", "click #Player reduceHealth", "frames 1");
        Assert.Equal((0, GameManager.GameState.CAMERAROTATION), (Variables.currentMissionCount, State));
    }

    [Fact]
    public void FreeModeCountsEveryKillFeedsThePlayerAndRespawnsTheKind()
    {
        // In free mode level 4, 250 frames in the bear's trigger take the bar from 1 to 0.72. A
        // wolf kill then counts 1 in killCount and gives back 0.25 of health (0.72 to 0.97); no
        // Wolf(Clone) exists right after, but within 120 frames one stands on a
        // FreeModeSpawnPoints child.
        Menus(4, true);
        Run("enter Population/Bear/InnerTrigger #Player", "frames 250", "exit Population/Bear/InnerTrigger #Player");
        Assert.Equal(0.72, Fill("PlayerHealthBar"), 3);
        Run("click #Player MeleeAttack", "click #Player reduceHealth", "click #Player reduceHealth", "click #Player reduceHealth", "frames 1");
        Assert.Equal((1, "1", GameManager.GameState.GAMEPLAY), (Variables.killCount, Label("lbl_KillCount"), State));
        Assert.Equal(0.97, Fill("PlayerHealthBar"), 3);
        Assert.Null(Obj("Wolf(Clone)"));
        Run("frames 120");
        Vector3 at = Pos("Wolf(Clone)");
        Assert.Contains(Obj("FreeModeSpawnPoints").transform.Cast<Transform>(), s => s.position == at);
    }

    /// <summary>
    /// Touching Land starts Walk only while the stick is pushed, and Water swaps Walk for Swim and
    /// turns on the fountain child; releasing the stick turns the fountain off. Touching Water1
    /// disables its MeshCollider, so it acts one time only.
    /// </summary>
    [Fact]
    public void LandWalksWaterSwimsAndWater1SinksOnce()
    {
        StartCareerLevel(0);
        Run("touch #Player Land");
        Assert.False(AnimatorBool("#Player", "Walk"));
        Run("stick 0 1", "touch #Player Land");
        Assert.True(AnimatorBool("#Player", "Walk"));
        Assert.True(Saw("sound: RunSound runSound"));
        Run("touch #Player Water", "frames 1");
        Assert.Equal((true, false), (AnimatorBool("#Player", "Swim"), AnimatorBool("#Player", "Walk")));
        Assert.True(Saw("sound: RunSound swimSound"));
        Assert.True(Obj("Water Fountain Mod").activeSelf);
        Run("stick 0 0", "frames 1");
        Assert.False(Snake.transform.Find("Water Fountain Mod").gameObject.activeSelf);
        Run("touch #Player Water1");
        Assert.False(Obj("Water1").GetComponent<MeshCollider>().enabled);
        // Back on land with the stick pushed, the snake walks again and the fountain stays off.
        Run("stick 0 1", "touch #Player Land", "frames 1");
        Assert.Equal((true, false), (AnimatorBool("#Player", "Walk"), Snake.transform.Find("Water Fountain Mod").gameObject.activeSelf));
    }
}
