/*
 * Each test drives one small behaviour through text commands passed to Run, either in a career
 * level started by StartCareerLevel or in the Jungle scene, and then checks scene objects found by
 * Obj or Get. The four static helpers at the top are shared by every test and hold no state of
 * their own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each small behaviour, in the scene of the host that holds it.</summary>
public class SmallBehaviourTests : HostTest
{
    static T Get<T>(string r) => Obj(r).GetComponent<T>();
    /// <summary>
    /// True when no line in EngineHost.Lines starts with "exception", so it covers everything the
    /// host logged up to that point.
    /// </summary>
    static bool NoException => !EngineHost.Lines.Any(l => l.StartsWith("exception"));
    /// <summary>
    /// Finds the one limb among Head, Torso and Legs that has no parent. Names that Obj cannot find
    /// are filtered out. SingleOrDefault gives null when no limb is loose and throws when more than
    /// one is.
    /// </summary>
    static GameObject LooseLimb => new[] { "Head", "Torso", "Legs" }.Select(Obj).SingleOrDefault(l => l != null && l.transform.parent == null);
    /// <summary>
    /// Loads the Jungle scene and then steps the given number of frames, which is one unless the
    /// caller passes more.
    /// </summary>
    static void Jungle(int frames = 1) => Run("scene Jungle", "frames " + frames);

    [Fact]
    public void ApplyForceOnRandomPart_PushesOneLimbOffWithAddForce()
    {
        StartCareerLevel(0);
        Run("click #Player ShowBlood", "frames 40");
        GameObject limb = LooseLimb;
        Assert.NotNull(limb);
        Assert.NotNull(limb.GetComponent<BoxCollider>());
        Assert.NotNull(limb.GetComponent<AddForce>());
        // The loose limb should move upward at 10, checked to 3 decimal places.
        Assert.Equal(10, limb.GetComponent<Rigidbody>().velocity.y, 3);
        // After one limb comes off, the spawned model is expected to keep exactly 2 children.
        Assert.Equal(2, Obj("LimbedModel(Clone)").transform.childCount);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(0, true)]
    public void DeAttachParent_RemovesTheLooseLimbAfter2_5sWhileTargetsRemain(int missionCount, bool kept)
    {
        StartCareerLevel(0);
        Run("click #Player ShowBlood", "frames 40");
        // This is set after the blood effect and before the wait. A count of 1 expects the limb to
        // be removed, and a count of 0 expects it to stay.
        Variables.currentMissionCount = missionCount;
        GameObject limb = LooseLimb;
        Run("frames 120");
        // After 120 frames the limb must still be present, which checks that the removal is
        // delayed rather than immediate.
        Assert.NotNull(Obj(limb.name));
        Run("frames 40");
        // limb != null uses Unity's equality, so an object that has been destroyed compares equal
        // to null.
        Assert.Equal(kept, limb != null);
    }

    [Fact]
    public void DestroyPaticles_DestroyEffectRemovesTheEffectOneSecondLater()
    {
        StartCareerLevel(0);
        Run("click #Player ShowBlood", "click BloodCloud(Clone) DestroyEffect", "frames 50");
        GameObject cloud = Obj("BloodCloud(Clone)");
        Assert.NotNull(cloud);
        Run("frames 20");
        Assert.True(cloud == null);
    }

    [Fact]
    public void ThunderIntensity_FlashesAfterOneSecondForHalfASecond()
    {
        Jungle(75);
        Light sun = Get<Light>("Directional Light");
        // After 75 frames the light is expected mid-flash at 1.9 or more. Forty frames later it
        // should be back at 1 or less.
        Assert.True(sun.intensity >= 1.9f);
        Run("frames 40");
        Assert.True(sun.intensity <= 1f);
    }

    [Fact]
    public void WavesGenerator_RaisesEachVertexBySinOfTimePlusItsPhase()
    {
        Jungle(30);
        Vector3[] v = Get<MeshFilter>("Water").mesh.vertices;
        float[] phase = { 0, 1, 1, 2 };
        // Each of the first four vertices should sit at 10·sin(Time.time + phase), using phases 0,
        // 1, 1 and 2.
        for (int i = 0; i < 4; i++) Assert.Equal(10 * Mathf.Sin(Time.time + phase[i]), v[i].y, 3);
        // This guards against a mesh that never moved, since a flat mesh could otherwise pass
        // where sin happens to be near zero.
        Assert.NotEqual(0, v[0].y);
    }

    [Fact]
    public void WaterEffect_PlayerHitSpraysOnceAtSprayPosForFiveSeconds()
    {
        Jungle();
        // The boat is hit twice, but only one spray is expected, and the SprayPos child is
        // expected to be gone afterwards.
        Run("collide Boat #Player", "frames 1", "collide Boat #Player", "frames 1");
        GameObject[] sprays = Object.FindObjectsOfType<DestroyPaticles>().Where(d => d.name == "SteamSpray(Clone)").Select(d => d.gameObject).ToArray();
        Assert.Single(sprays);
        Assert.Equal(new Vector3(10, 1, -70), sprays[0].transform.position);
        Assert.Null(Obj("Boat").transform.Find("SprayPos"));
        Run("frames 300");
        Assert.True(sprays[0] == null);
    }

    [Fact]
    public void FeedPlayerController_HeldAtZeroUntilStartFadeThenBouncesBetween0_2And0_8()
    {
        Jungle();
        CanvasGroup group = Get<CanvasGroup>("FeedPlayer");
        // Alpha is forced to 1 so that the next frame can show the controller pulling it back to 0
        // while startFade is still false.
        group.alpha = 1;
        Run("frames 1");
        Assert.Equal(0, group.alpha);
        Get<FeedPlayerController>("FeedPlayer").startFade = true;
        float[] a = Enumerable.Range(0, 180).Select(_ => { Run("frames 1"); return group.alpha; }).ToArray();
        Assert.InRange(a.Max(), 0.8f, 0.82f);
        // The first 90 samples are skipped because they include the rise from 0, which would
        // otherwise be the minimum.
        Assert.InRange(a.Skip(90).Min(), 0.18f, 0.2f);
    }

    [Fact]
    public void FadeOutText_FadesOneHundredthAFrameDownToZero()
    {
        Jungle(3);
        // Three frames at 0.01 each give 1 − 0.03 = 0.97. The later range allows a slight dip
        // below zero.
        Assert.Equal(0.97f, Get<Renderer>("FadeText").material.color.a, 4);
        Run("frames 300");
        Assert.InRange(Get<Renderer>("FadeText").material.color.a, -0.01f, 0.001f);
    }

    [Fact]
    public void SetModelTexture_PopupGoesFiveSecondsAfterItStarts()
    {
        Jungle();
        // The popup must still exist at 290 frames and be gone 15 frames later.
        Run("enter Mirror #Player", "frames 290");
        GameObject popup = Obj("DecorateHomePopup(Clone)");
        Assert.NotNull(popup);
        Run("frames 15");
        Assert.True(popup == null);
    }

    [Fact]
    public void Spawner_SpawnsItsObjectWhereTheSpawnerStartedOut()
    {
        Jungle();
        // The spawner is moved only after its scene has started. The deer still appears at (40, 0,
        // 30), which shows the spawn point was captured earlier.
        Obj("Spawner").transform.position = Vector3.zero;
        Run("click Spawner spawn", "frames 1");
        Assert.Equal(new Vector3(40, 0, 30), Obj("Deer(Clone)").transform.position);
    }

    [Fact]
    public void AnimationBottom_BottomPanelEndsWhereItWasPlaced()
    {
        StartCareerLevel(0);
        Assert.True(Get<AnimationBottom>("BottomPanel").enabled);
        Assert.True(Saw("tween: BottomPanel MoveFrom"));
        Assert.Equal(Obj("HUD").transform.position, Obj("BottomPanel").transform.position);
        Assert.True(NoException);
    }

    [Fact]
    public void PunchAnimation_KillIconSettlesBackToItsScale()
    {
        StartCareerLevel(0);
        Assert.True(Saw("tween: img_KillIcon ShakeScale"));
        Assert.Equal(Vector3.one, Obj("img_KillIcon").transform.localScale);
        Assert.True(NoException);
    }

    [Fact]
    public void WaypointCam_WaypointsAreTheHolderAndItsChildren()
    {
        Jungle();
        Assert.Equal(new[] { "Waypoints", "Waypoint0", "Waypoint1", "Waypoint2" }, WaypointCam.waypoints.Select(t => t.name));
    }

    [Fact]
    public void TempScript_EachImageGetsItsSpriteCut()
    {
        // No scene is loaded here, so the images are checked in whatever scene the host starts
        // with.
        Run("frames 1");
        Sprite Of(string r) => Get<Image>(r).sprite;
        Assert.Equal(("img1", 250f, 200f), (Of("img1").texture.name, Of("img1").rect.width, Of("img1").rect.height));
        Assert.Equal(("img4", 128f, 64f), (Of("img4").texture.name, Of("img4").rect.width, Of("img4").rect.height));
        // img2 takes a 200×150 cut from img1's texture, while img3 reuses the full 250×200 of
        // img1.
        Assert.Equal(("img1", 200f, 150f), (Of("img2").texture.name, Of("img2").rect.width, Of("img2").rect.height));
        Assert.Equal(("img1", 250f, 200f), (Of("img3").texture.name, Of("img3").rect.width, Of("img3").rect.height));
    }

    [Fact]
    public void ReferenceScript_GivesTheStatBarsTheirSpriteAndDestroysTheMainMenu()
    {
        Run("frames 1", "click btn_PlayMM BtnOnClick", "frames 2");
        Assert.Equal("disable", Get<Image>("WolfHealthbar_10").sprite.name);
        Run("click btn_Back onBtnClick btn_Back", "frames 2");
        Assert.NotNull(Obj("#MainMenu"));
        Run("click Referrer(Clone) DestroyMainMenu", "frames 1");
        Assert.Null(Obj("#MainMenu"));
    }

    [Fact]
    public void UtilityFunctions_LookAtTargetTurnsTheSpellAFrameFractionTowardTheEnemy()
    {
        UserPrefs.fireSpellCounter = 1;
        StartCareerLevel(0);
        // The poacher is placed 45 units away at a bearing of 60° from +z, which is (≈38.97, 0,
        // 22.5). The expected yaw is therefore that angle scaled by 3 and by the frame time,
        // checked to 1 decimal place.
        Obj("Population/Poacher").transform.position = new Vector3(45 * Mathf.Sin(Mathf.PI / 3), 0, 45 * Mathf.Cos(Mathf.PI / 3));
        Run("click #Player SpellAttack 0", "click #Player ReleaseSpell", "frames 1");
        Assert.Equal(60 * Time.deltaTime * 3, Obj("FireBall(Clone)").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void LoadingScreen_ShowsUntilTheNextLevelLoads()
    {
        StartCareerLevel(0);
        // This command sequence finishes level 0 so that the LevelComplete screen exists and its
        // next button can be clicked.
        Run("click #Player MeleeAttack", "click #Player reduceHealth", "frames 1", "click #Player reduceHealth", "frames 40",
            "click #Player ShowBlood", "frames 700", "click #LevelComplete onNextBtnClick");
        Assert.NotNull(Get<LoadingScreen>("Loading(Clone)"));
        Run("frames 2");
        Assert.True(Saw("analytics: GamePlay:LevelStart1"));
        Assert.True(NoException);
    }
}
