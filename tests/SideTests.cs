/*
 * Covers the hint arrow, location challenges and their panels, decorations that go home, fire and
 * thunder spells with their refill menu, and the sound manager's states. Tests set challenge or
 * spell prefs directly, start a career level, then drive clicks, trigger entries and frame counts
 * through Run. Results are read from object activity, CanvasGroup alpha, label text, arrow
 * rotation and the lines logged by the host. Several checks mark the log's length before a click,
 * so that only lines written afterwards count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using SoundState = GameManager.SoundState;

/// <summary>Hint arrow, challenges, decorations, spells, sound; then the rules they rest on.</summary>
public class SideTests : HostTest
{
    static T Get<T>(string r) => Obj(r).GetComponent<T>();
    static string Text(string r) => Get<Text>(r).text;
    static float Alpha(string r) => Get<CanvasGroup>(r).alpha;
    static GameObject Child(string r, string name) => Obj(r).transform.Find(name).gameObject;
    static Transform Arrow => Obj("HintArrow").transform;
    /// <summary>
    /// True when the arrow's forward axis is within 1 degree of the direction to the target.
    /// </summary>
    static bool Aims(GameObject t) => Vector3.Angle(Arrow.forward, t.transform.position - Arrow.position) < 1;
    /// <summary>
    /// Writes the challenge for an area into the numbered UserPrefs field by reflection, which
    /// counts from 1: area 0 sets currentChallenge1 and area 5 sets currentChallenge6.
    /// </summary>
    static void Challenge(int area, int id) => typeof(UserPrefs).GetField("currentChallenge" + (area + 1)).SetValue(null, id);
    /// <summary>
    /// Builds a click that calls GameManager.ChangeState with the sound state's integer value.
    /// </summary>
    static string Sound(SoundState state) => "click GameManager ChangeState " + (int)state;
    /// <summary>
    /// Skips the first mark lines, so only lines logged after the mark can match.
    /// </summary>
    static bool SawSince(int mark, string text) => EngineHost.Lines.Skip(mark).Any(l => l.Contains(text));

    [Fact]
    public void HintArrowAimsAtItsTargetWithSparkleAndHides()
    {
        StartCareerLevel(0);
        // Area 1's first target is nowhere in the level: the arrow still shows, aiming at nothing.
        Run("click ChallengeManager startLocationChallenge 1", "click Manager EnableHintArrow", "frames 1");
        Assert.True(Get<MeshRenderer>("ArrowMesh").enabled && !Saw("exception"));
        Run("click ChallengeManager startLocationChallenge 0", "click Manager EnableHintArrow", "frames 1");
        Assert.True(Get<MeshRenderer>("ArrowMesh").enabled);
        Assert.True(Aims(Obj("Pearl")));
        Assert.True(Child("Pearl", "Sparkle").activeSelf);
        // Hiding the arrow also clears hintActive, and the hint panel hides and shows by
        // CanvasGroup alpha alone.
        Run("click Manager HideArrow", "click btn_Hint HidePanel");
        Assert.False(Get<MeshRenderer>("ArrowMesh").enabled);
        Assert.False(Variables.hintActive);
        Assert.Equal(0, Alpha("btn_Hint"));
        Run("click btn_Hint ShowPanel");
        Assert.Equal(1, Alpha("btn_Hint"));
    }

    [Theory]
    [InlineData(0, 0, "EnableHintArrow", "Pearl2")]      // fetching: the nearest Pearl, not the first
    [InlineData(5, 0, "EnableHintArrow", "Dolphin")]     // by name, first in scene order
    [InlineData(5, 4, "EnableHintArrow", "Pearl2")]      // fetching with no "Ring": target kept
    [InlineData(4, 0, "UpdateArrowTarget", "SinkBoat")]  // by tag
    [InlineData(0, 1, "UpdateArrowTarget", "Pearl2")]    // a pair with no case: kept
    [InlineData(6, 0, "UpdateArrowTarget", null)]        // no Octopus: aiming stops
    public void ArrowTargetPerAreaAndChallenge(int area, int id, string call, string target)
    {
        StartCareerLevel(0);
        // The target is chosen with the player at x = 30. The player then moves to x = -30, and
        // after one frame the arrow must still aim at the same object, or have frozen in the null
        // case.
        Obj("#Player").transform.position = new Vector3(30, 0, 30);
        Run("click Manager EnableHintArrow");
        Challenge(area, id);
        Run("click ChallengeManager startLocationChallenge " + area, "click Manager " + call, "frames 1");
        Quaternion before = Arrow.rotation;
        Obj("#Player").transform.position = new Vector3(-30, 0, 30);
        Run("frames 1");
        // With no target the arrow stops updating, so its rotation stays the same even though the
        // player moved.
        if (target == null) { Assert.Equal(before, Arrow.rotation); return; }
        GameObject t = target != "Pearl2" ? Obj(target)
            : Object.FindObjectsOfType<GoAndGetItemsController>().First(p => p.transform.position.x > 0).gameObject;
        Assert.True(Aims(t));
    }

    [Fact]
    public void ChallengeYesCountsDownStartsTheAreaChallengeAndQuestCompleteResumes()
    {
        StartCareerLevel(0);
        Challenge(5, 2);
        Run("click ChallengeManager startLocationChallenge 5", "click Panels Show QuestPickPanel", "frames 1");
        Assert.Equal("Follow the Dolphin.", Text("lbl_QuestDescription"));
        // The callout's camera is checked after 190 frames.
        Run("click QuestPickPanel showCallout", "frames 190");
        Assert.True(Obj("QuestPickPanel/Camera").activeSelf);
        // Yes removes the quest panel, requests an ad and hides the area and the joystick while
        // the countdown runs.
        Run("click btn_Yes DialogueCallback", "frames 1");
        Assert.Null(Obj("QuestPickPanel"));
        Assert.True(Saw("ad: request"));
        Assert.False(Obj("ChallengeArea0").activeSelf);
        Assert.False(Obj("Joystick").activeSelf);
        // The challenge changes during the countdown, and 370 frames later selectedChallengeID
        // reads 3, so the id is taken when the countdown ends, not when Yes is clicked.
        Challenge(5, 3);
        Run("frames 370");
        Assert.Null(Obj("ChallengeStartCounter(Clone)"));
        Assert.True(Obj("Joystick").activeSelf);
        Assert.Equal(3, Variables.selectedChallengeID);
        // Resuming from QuestComplete shows the challenge area again, closes the panel and returns
        // to GAMEPLAY.
        Run("click Panels Show QuestComplete", "frames 1", "click QuestComplete/btn_Resume OnBtnClick", "frames 1");
        Assert.True(Obj("ChallengeArea0").activeSelf);
        Assert.Null(Obj("QuestComplete"));
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
    }

    [Theory]
    [InlineData(true, "Start The Challenge?", "Find the Feather and bring it home.")]
    [InlineData(false, "CHALLENGE FAILED!", "Time Over. Better luck next time")]
    public void ChallengeTextPerAreaOrTheFailedMessageThatCloses(bool success, string heading, string description)
    {
        StartCareerLevel(0);
        Challenge(2, 3);
        Variables.questSuccessful = success;
        Run("click ChallengeManager startLocationChallenge 2", "click Panels Show QuestPickPanel", "frames 1");
        Assert.Equal(heading, Text("lbl_QuestHeading"));
        Assert.Equal(description, Text("lbl_QuestDescription"));
        // A failed quest hides Yes by alpha. Either way questSuccessful reads true once the panel
        // is shown.
        Assert.Equal(success ? 1 : 0, Alpha("btn_Yes"));
        Assert.True(Variables.questSuccessful);
        Run("frames 310");
        // After 310 frames only the failure panel has closed by itself.
        Assert.Equal(success, Obj("QuestPickPanel") != null);
    }

    [Theory]
    [InlineData(false, "btn_Restart", "scene: Jungle")]
    [InlineData(true, "btn_Home", "scene: MenuScene")]
    [InlineData(false, "btn_Facebook", "url: http://www.facebook.com/examplestudio")]
    public void QuestCompleteShareButtonsByRecordingAndItsExits(bool canRecord, string button, string line)
    {
        StartCareerLevel(0);
        UserPrefs.canRecord = canRecord;
        // When recording is possible, share buttons are hidden and the recording button shows
        // instead; the share image shows in both cases.
        UserPrefs.currentChallenge1 = UserPrefs.currentChallenge2 = canRecord ? 1 : 0;
        Run("click Panels Show QuestComplete", "frames 1");
        Assert.Equal(canRecord ? 0 : 1, Alpha("btn_Facebook"));
        Assert.Equal(canRecord ? 0 : 1, Alpha("btn_Twitter"));
        Assert.Equal(canRecord ? 1 : 0, Alpha("btn_Everyplay"));
        Assert.Equal(1, Alpha("img_Share"));
        int mark = EngineHost.Lines.Count;
        Run("click QuestComplete/" + button + " OnBtnClick", "frames 2");
        Assert.True(SawSince(mark, line));
        // The interstitial expectation follows canRecord, which in these rows is true only for
        // btn_Home.
        Assert.Equal(canRecord, SawSince(mark, "ad: interstitial"));
        Assert.Equal(button == "btn_Home" ? GameManager.GameState.MAINMENU : GameManager.GameState.GAMEPLAY, State);
        // Only the Facebook button sets isFbFan.
        Assert.Equal(button == "btn_Facebook", UserPrefs.isFbFan);
    }

    [Fact]
    public void TouchedDecorationGoesHomeWithPopupSoundAndIsSaved()
    {
        StartCareerLevel(0);
        // Touching the Mirror moves it onto its home marker, shows the popup, plays the sound,
        // turns off its sparkle, silhouette and controller, and stores it as true under
        // decorationProps.
        Run("enter Mirror #Player", "enter MermaidBed #Player", "frames 1");
        Assert.Equal(Obj("MirrorHome").transform.position, Obj("Mirror").transform.position);
        Assert.NotNull(Obj("DecorateHomePopup(Clone)"));
        Assert.True(Saw("sound: GamePlayEffects decorationProp"));
        Assert.False(Child("Mirror", "Sparkle").activeSelf);
        Assert.False(Obj("MirrorSilhoutte").activeSelf);
        Assert.False(Get<DecorationController>("Mirror").enabled);
        Assert.Contains("\"Mirror\":true", PlayerPrefs.GetString("decorationProps"));
        Assert.False(Get<BedController>("MermaidBed").enabled);
        // The bed's controller is disabled on touch and comes back on by itself within 190 frames.
        Run("frames 190");
        Assert.True(Get<BedController>("MermaidBed").enabled);
    }

    [Fact]
    public void DecorationsUnlockedBeforeARestartGoHomeAtStartAndDoNotUnlockAgain()
    {
        StartCareerLevel(0);
        Run("enter Mirror #Player", "enter MermaidBed #Player", "frames 1");
        // Only the in-memory table is cleared, so after the restart the Mirror's unlock can come
        // only from the saved prefs.
        foreach (string key in UserPrefs.decorationPropsUnlockArray.Keys.Cast<string>().ToList()) UserPrefs.decorationPropsUnlockArray[key] = false;
        Host.Setup();
        Host.Start();
        Run("frames 1");
        StartCareerLevel(0);
        Assert.Equal(Obj("MirrorHome").transform.position, Obj("Mirror").transform.position);
        // The piano was never touched, so it stays away from home and keeps its silhouette.
        Assert.NotEqual(Obj("pianoHome").transform.position, Obj("piano").transform.position);
        Assert.False(Child("Mirror", "Sparkle").activeSelf);
        Assert.False(Obj("MermaidBedSilhoutte").activeSelf);
        Assert.True(Obj("PianoSilhoutte").activeSelf);
        Assert.True(Get<BedController>("MermaidBed").enabled);
        Run("enter Mirror #Player", "frames 1");
        // An unlocked decoration gives no popup when touched again.
        Assert.Null(Obj("DecorateHomePopup(Clone)"));
    }

    [Fact]
    public void FireSpellIsHeldThenFliesAndHurtsTheEnemy()
    {
        UserPrefs.fireSpellCounter = 1;
        StartCareerLevel(0);
        Run("click #Player SpellAttack 0", "frames 1");
        // Casting uses up the only fire charge in memory, in the prefs and on the label; the 1
        // default in GetInt shows that the stored value is 0.
        Assert.Equal((0, 0, "0"), (UserPrefs.fireSpellCounter, PlayerPrefs.GetInt("fireSpellCounter", 1), Text("lbl_FireSpell")));
        Transform ball = Obj("FireBall(Clone)").transform;
        Assert.Equal(Obj("#Player").transform, ball.parent);
        // The ball stays parented to the player until it is released, then flies free and is near
        // z = 15 after 60 frames.
        Run("click #Player ReleaseSpell", "frames 60");
        Assert.Null(ball.parent);
        Assert.Equal(15, ball.position.z, 1);
        Run("enter FireBall(Clone) Population/Poacher", "frames 1");
        // The fire hit takes the poacher's health from 10 to 8, spawns an explosion and removes
        // the ball.
        Assert.Equal(8, Get<NPCEnemy>("Population/Poacher").getCurrentHealth());
        Assert.NotNull(Obj("FireBallExplosion(Clone)"));
        Assert.Null(Obj("FireBall(Clone)"));
        // No thunder charge: the refill menu opens for thunder, and nothing is cast.
        Run("click #Player SpellAttack 1", "frames 1");
        Assert.Equal(1, Variables.depletedSpellID);
        Assert.NotNull(Obj("SpellMenu(Clone)"));
        Assert.Null(Obj("ThunderBall(Clone)"));
    }

    [Theory]
    [InlineData(0, 60, 2)]   // fire, enemy inside the 65° cone: steers to it; 2 damage
    [InlineData(1, 70, 4)]   // thunder, enemy outside: straight on at 25/s; 4 damage
    public void SpellSteersToTheFirstEnemyWithin65Degrees(int spell, float angle, int damage)
    {
        UserPrefs.fireSpellCounter = UserPrefs.thunderSpellCounter = 1;
        StartCareerLevel(0);
        float a = angle * Mathf.Deg2Rad;
        // Puts the poacher 45 units out at the given angle from +z. At 60 degrees it sits at about
        // (39, 0, 22.5), inside the 65 degree cone; at 70 degrees it is outside.
        Obj("Population/Poacher").transform.position = new Vector3(45 * Mathf.Sin(a), 0, 45 * Mathf.Cos(a));
        Run("click #Player SpellAttack " + spell, "click #Player ReleaseSpell", "frames 30");
        Transform ball = Obj(spell == 0 ? "FireBall(Clone)" : "ThunderBall(Clone)").transform;
        // When steering, the ball's yaw ends between 30 and 60 degrees after 30 frames. Otherwise
        // x stays 0 and z reaches 12.5.
        if (angle < 65) Assert.InRange(ball.eulerAngles.y, 30, 60);
        else
        {
            Assert.Equal(0, ball.position.x, 2);
            Assert.Equal(12.5f, ball.position.z, 1);
        }
        Run("enter " + ball.name + " Population/Poacher", "frames 1");
        Assert.Equal(10 - damage, Get<NPCEnemy>("Population/Poacher").getCurrentHealth());
    }

    [Theory]
    [InlineData(0, 1, 250, "onBuyClick", 3, 0)]     // fire: 3 charges for 1 gem + 250 coins
    [InlineData(1, 1, 260, "onBuyClick", 0, 2)]     // thunder: 2 charges for the same
    [InlineData(0, 0, 250, "onBuyClick", 0, 0)]     // too few gems: purchase asked
    [InlineData(1, 1, 249, "onBuyClick", 0, 0)]     // too few coins: purchase asked
    [InlineData(0, 1, 250, "onCancelClick", 0, 0)]  // cancel: closed, nothing spent
    public void SpellMenuPricesAndCharges(int spell, int gems, int coins, string click, int fire, int thunder)
    {
        UserPrefs.totalGems = gems;
        UserPrefs.totalCoins = coins;
        StartCareerLevel(0);
        Run("click #Player SpellAttack " + spell, "frames 1", "click SpellMenu(Clone) " + click, "frames 1");
        // Bought follows from the expected charges; the purchase is asked only when nothing was
        // bought and Buy was clicked. The row with 0 gems gives bought false and asked true.
        bool bought = fire + thunder > 0, asked = !bought && click == "onBuyClick";
        Assert.Equal(asked, Saw("billing: purchase com.brilaro.mermaid.coins2500gems8 -> not paid"));
        Assert.Equal(asked, Obj("SpellMenu(Clone)") != null);
        Assert.Equal(bought ? gems - 1 : gems, UserPrefs.totalGems);
        // A buy always costs 1 gem and 250 coins, so the thunder row with 260 coins leaves 10.
        Assert.Equal(bought ? coins - 250 : coins, UserPrefs.totalCoins);
        Assert.Equal(fire, UserPrefs.fireSpellCounter);
        Assert.Equal(thunder, UserPrefs.thunderSpellCounter);
        Assert.Equal(fire, PlayerPrefs.GetInt("fireSpellCounter"));
        Assert.Equal(thunder, PlayerPrefs.GetInt("thunderSpellCounter"));
        // The labels must match the new totals, not only the prefs.
        Assert.Equal((bought ? coins - 250 : coins).ToString(), Text("lbl_Coins"));
        Assert.Equal(fire.ToString(), Text("lbl_FireSpell"));
        Assert.Equal(thunder.ToString(), Text("lbl_ThunderSpell"));
    }

    [Fact]
    public void SoundManagerPlaysMusicClicksLoopsAndCreatureSounds()
    {
        Run("frames 1");
        Assert.Equal("menuBGSound", Get<AudioSource>("SoundManager").clip.name);
        Assert.True(Get<AudioSource>("SoundManager").isPlaying);
        Run("click SoundManager setGameLevelSounds " + (int)SoundState.GAMEPLAYSOUND);
        Assert.Equal("gamePlayBGSound", Get<AudioSource>("SoundManager").clip.name);
        StartCareerLevel(0);
        // Pausing mutes the music source but not the effects source; Resume plays the click and
        // unmutes the music.
        Run("click Manager pauseGame", "frames 1");
        Assert.True(Get<AudioSource>("SoundManager").mute);
        Assert.False(Get<AudioSource>("SoundManager/GamePlayEffects").mute);
        Run("click btn_Resume BtnOnClick", "frames 1");
        Assert.True(Saw("sound: GamePlayEffects buttonClickSound"));
        Assert.False(Get<AudioSource>("SoundManager").mute);
        // The run sound is asked for on land; touching water then brings the swim sound. After all
        // these steps the log must hold the run sound exactly once.
        Run(Sound(SoundState.SCREAMSOUND), "frames 1", "touch #Player Land", "click SoundManager playRunSound", "touch #Player Water", "enter Population/Wolf/InnerTrigger #Player",
            "click SoundManager playHumanSound 2", "click SoundManager playCatSound 1", "click SoundManager playCollectibleSound 3", "frames 660");
        Assert.Single(EngineHost.Lines, "sound: RunSound runSound");
        foreach (string s in new[] { "RunSound swimSound", "GamePlayEffects wolf", "GamePlayEffects girl", "GamePlayEffects eat", "GamePlayEffects gem", "HealthSound health" })
            Assert.True(Saw("sound: " + s), s);
    }

    [Fact]
    public void SoundStatesMuteUnmuteRainAndScream()
    {
        // MUTESOUND mutes effects only, and the music has its own mute and unmute states, which
        // leave RunSound unmuted.
        Run("frames 1", Sound(SoundState.MUTESOUND));
        Assert.True(Get<AudioSource>("SoundManager/GamePlayEffects").mute);
        Assert.False(Get<AudioSource>("SoundManager").mute);
        Run(Sound(SoundState.MUTEMUSIC));
        Assert.True(Get<AudioSource>("SoundManager").mute);
        Run(Sound(SoundState.UNMUTEMUSIC));
        Assert.False(Get<AudioSource>("SoundManager").mute);
        Assert.False(Get<AudioSource>("SoundManager/RunSound").mute);
        // The scream state is sent twice but logs once, and it leaves the music volume at 0.3
        // while the rain keeps playing.
        Run(Sound(SoundState.RAINSOUND), Sound(SoundState.SCREAMSOUND), Sound(SoundState.SCREAMSOUND));
        Assert.True(Get<AudioSource>("SoundManager/RainThunder").isPlaying);
        Assert.Equal(0.3f, Get<AudioSource>("SoundManager").volume);
        Assert.Single(EngineHost.Lines, "sound: GamePlayEffects screamSound");
        int mark = EngineHost.Lines.Count;
        Run(Sound(SoundState.GAMEPLAYSOUND));
        // Switching to GAMEPLAYSOUND right after the scream logs nothing new.
        Assert.Equal(mark, EngineHost.Lines.Count);
        // After stopping, two plays in a row still leave just one run-sound line in the whole log.
        Run("click SoundManager stopRunSound", "click SoundManager playRunSound", "click SoundManager playRunSound");
        Assert.Single(EngineHost.Lines, "sound: RunSound runSound");
    }

    [Fact]
    public void SoundOffInSavedPrefsMutesAllButRainAtStart()
    {
        // The saved flag is false while the in-memory flag is true, so the mutes after the restart
        // must come from the load.
        UserPrefs.isSound = false;
        UserPrefs.Save();
        UserPrefs.isSound = true;
        Host.Setup();
        Host.Start();
        Run("frames 1");
        foreach (string s in new[] { "SoundManager", "SoundManager/GamePlayEffects", "SoundManager/BackgroundSound", "SoundManager/RunSound", "SoundManager/HealthSound" })
            Assert.True(Get<AudioSource>(s).mute, s);
        // Rain is the one source left unmuted at start.
        Assert.False(Get<AudioSource>("SoundManager/RainThunder").mute);
    }
}
