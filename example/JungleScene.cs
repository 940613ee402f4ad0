using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene "Jungle" (build index 2): just the objects, names, tags, components and links
/// that the gameplay scripts look up. Object names a tester uses are listed in README.md ("Where things are").
/// </summary>
public static class JungleScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("Jungle", 2, BuildScene);
		JunglePrefabs.Register();
	}

	static void BuildScene()
	{
		// The camera: follows the snake (SmoothFollow spawns it), ends the level, carries the radar.
		Build.At("Main Camera", new Vector3(0, 10, -25), null, "MainCamera",
			typeof(Camera), typeof(SmoothFollow), typeof(GameOverManager), typeof(Radar));

		// Joystick (its two GUITextures are the stick's art that ShowHud hides).
		GameObject joystick = Build.Obj("Joystick", null, "Joystick", typeof(EasyMobileJoystick));
		Build.Obj("JoystickBase", joystick, null, typeof(GUITexture)).GetComponent<GUITexture>().enabled = false;
		Build.Obj("JoystickThumb", joystick, null, typeof(GUITexture)).GetComponent<GUITexture>().enabled = false;

		Hud();

		// Spawn points: SmoothFollow spawns the snake at the DefaultPosition-tagged one.
		GameObject spawns = Build.Obj("SpawnPositions", null, "SpawnPositions");
		Build.At("SpawnPosition1", new Vector3(-20, 0, -10), spawns);
		Build.At("SpawnPosition2", new Vector3(20, 0, -10), spawns);
		Build.At("DefaultPosition", new Vector3(0, 0, -5), spawns, "DefaultPosition", typeof(PlayerPosition));

		// Ground: land, water (with waves), the one-time Water1, the crocodile beach.
		Build.At("Land", new Vector3(0, -1, 0), null, "Land", typeof(BoxCollider));
		GameObject water = Build.At("Water", new Vector3(0, -1, -80), null, "Water", typeof(BoxCollider), typeof(MeshRenderer));
		water.AddComponent<MeshFilter>().sharedMesh = new Mesh("WaterPlane")
		{
			vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) },
			triangles = new[] { 0, 2, 1, 1, 2, 3 }
		};
		water.AddComponent<WavesGenerator>();
		Build.At("Water1", new Vector3(0, -1, -60), null, "Water1", typeof(MeshCollider));
		Build.At("Beach", new Vector3(0, -1, -50), null, "Land", typeof(BoxCollider), typeof(CrocodileJumpOnBeach));
		GameObject boat = Build.At("Boat", new Vector3(10, 0, -70), null, null, typeof(BoxCollider), typeof(WaterEffect));
		Build.At("SprayPos", new Vector3(10, 1, -70), boat);

		// Places the scripts send bodies to.
		Build.At("NPCPostionAfterAttack", new Vector3(0, 0, -100), null);

		// Waypoints of the farm animals and humans.
		GameObject points = Build.Obj("AnimalMovingPoints");
		for (int i = 0; i < 4; i++)
		{
			GameObject p = Build.At("MovingPoint" + i, new Vector3(i % 2 == 0 ? -30 : 80, 0, i < 2 ? 30 : 90), points, "AnimalMovingPoints");
			p.AddComponent<BoxCollider>().isTrigger = true;
		}

		// Where the player starts per level (Refrences and PlayerGenration share them).
		GameObject starts = Build.Obj("PlayerPositions");
		Transform[] levelStarts = new Transform[18];
		for (int i = 0; i < 18; i++) levelStarts[i] = Build.At("Level" + i, JunglePrefabs.LevelStart(i), starts).transform;

		GameObject freeSpawns = Build.Obj("FreeModeSpawnPoints");
		for (int i = 0; i < 3; i++) Build.At("FreeSpawn" + i, new Vector3(-20 + 20 * i, 0, 30), freeSpawns);

		GameObject population = Population();
		GameObject shoutingMan = Build.At("ShoutingMan", new Vector3(-6, 0, 6), null, null, typeof(Animator), typeof(AudioSource));

		// The manager: level setup, pause, camera reset, player placement, NPC wake-up, hint arrow.
		GameObject manager = Build.Obj("Manager", null, "Manager");
		Refrences refs = manager.AddComponent<Refrences>();
		refs.Josytick = joystick;
		refs.LevelData = new GameObject[18];
		for (int i = 0; i < 18; i++) refs.LevelData[i] = (GameObject)Resources.Load("Jungle/Level" + i);
		refs.LevelPositionsForPlayer = levelStarts;
		refs.FreeModeData = (GameObject)Resources.Load("Jungle/FreeMode");
		refs.FreeModeSpawnPoints = freeSpawns.transform;
		refs.AnimalRunningPointsParent = points.transform;
		refs.FreeModesRefrences = new GameObject[JunglePrefabs.Kinds.Length];
		for (int i = 0; i < JunglePrefabs.Kinds.Length; i++) refs.FreeModesRefrences[i] = (GameObject)Resources.Load("Jungle/" + JunglePrefabs.Kinds[i]);
		refs.PopulationParent = population;
		manager.AddComponent<PauseResume>();
		manager.AddComponent<CameraPositionController>();
		PlayerGenration generation = manager.AddComponent<PlayerGenration>();
		generation.PlayerPositionPerLevel = levelStarts;
		generation.ShoutingMan = shoutingMan;
		manager.AddComponent<NPCManager>();
		manager.AddComponent<ArrowDirectionController>();
		GameObjectInvoke streaming = manager.AddComponent<GameObjectInvoke>();
		GameObject parts = Build.Obj("LevelParts");
		GameObject Part(string name) { GameObject o = Build.Obj(name, parts); o.SetActive(false); return o; }
		streaming.DynamicObjects1 = Part("DynamicObjects1");
		streaming.DynamicObjects2 = Part("DynamicObjects2");
		streaming.BreakableObjects = Part("BreakableObjects");
		streaming.NavMesh1 = Part("NavMesh1");
		streaming.NavMesh2 = Part("NavMesh2");
		streaming.AIRig = new[] { Part("AIRig1"), Part("AIRig2") };

		// Level previews: one per level, each with its night view as first child.
		GameObject previews = Build.Obj("Camera Previews", null, null, typeof(CameraPreviewCheck));
		for (int i = 0; i < 18; i++) Build.Obj("NightPreview", Build.At("Preview" + i, JunglePrefabs.LevelStart(i) + new Vector3(0, 15, -15), previews));

		GameObject dayNight = Build.Obj("DayNightManager", null, "DayNightManager", typeof(DayNightController));
		GameObject sun = Build.Obj("Directional Light", dayNight, null, typeof(Light));
		sun.AddComponent<ThunderIntensity>().directional_light = sun.GetComponent<Light>();

		Tutorial();
		Decorations();
		Side();

		// The sound manager, unless the menus' one came along (it is kept across loads).
		if (Object.FindObjectOfType<SoundManager>() == null) SoundManagerObject(false);
	}

	/// <summary>The HUD (tag Hud): health and enemy bars, kill/coin/gem/spell labels, hint button, feed blink.</summary>
	static void Hud()
	{
		// Hidden until Refrences shows it (career: after the level target; free mode: after 1 s).
		GameObject hud = Build.Obj("HUD", null, "Hud", typeof(Canvas));
		CanvasGroup group = hud.AddComponent<CanvasGroup>();
		group.alpha = 0;
		group.blocksRaycasts = false;
		EventHandler events = hud.AddComponent<EventHandler>();
		events.playerHealthPanel = Build.Obj("PlayerHealthPanel", hud);
		events.playerHealthBar = Build.Img("PlayerHealthBar", events.playerHealthPanel);
		events.enemyHealthPanel = Build.Obj("EnemyHealthPanel", hud);
		events.enemyHealthBar = Build.Img("EnemyHealthBar", events.enemyHealthPanel);
		events.lbl_KillCount = Build.Label("lbl_KillCount", hud);
		events.lbl_Coins = Build.Label("lbl_Coins", hud);
		events.lbl_Gems = Build.Label("lbl_Gems", hud);
		events.lbl_FireSpell = Build.Label("lbl_FireSpell", hud);
		events.lbl_ThunderSpell = Build.Label("lbl_ThunderSpell", hud);
		Build.Button("btn_Hint", hud, typeof(CanvasGroup), typeof(HintBtnScript));
		Build.Obj("FeedPlayer", hud, null, typeof(CanvasGroup), typeof(FeedPlayerController));
		Build.Obj("BottomPanel", hud, null, typeof(AnimationBottom));
		Build.Img("img_KillIcon", hud).gameObject.AddComponent<PunchAnimation>();
	}

	/// <summary>
	/// The tutorial: the holder tagged TutorialController only names the tutorial (its own controller
	/// stays off); the tutorial object (tag Tutorial, shown by the level-target button) runs the popups.
	/// </summary>
	static void Tutorial()
	{
		GameObject holder = Build.Obj("TutorialCanvas", null, "TutorialController");
		GameObject tutorial = Build.Obj("Tutorial", holder, "Tutorial", typeof(TutorialController));
		GameObject popups = Build.Obj("TutorialPopUps", tutorial);
		for (int i = 1; i <= 3; i++) Build.Obj("Popup" + i, popups).SetActive(false);
		TutorialController named = holder.AddComponent<TutorialController>();
		named.tutorial = tutorial;
		named.enabled = false;
		tutorial.SetActive(false);
	}

	/// <summary>The six decorations (names as UserPrefs keys them), their home spots and silhouettes.</summary>
	static void Decorations()
	{
		string[] names = { "Mirror", "piano", "linen_cabinet", "linen_cabinet1", "Settee", "MermaidBed" };
		string[] silhouettes = { "MirrorSilhoutte", "PianoSilhoutte", "LinenCabinetSilhoutte", "LinenCabinetSilhoutte1", "SetteeSilhoutte", "MermaidBedSilhoutte" };
		GameObject home = Build.At("Home", new Vector3(-60, 0, -60), null);
		GameObject props = Build.Obj("Decorations");
		for (int i = 0; i < names.Length; i++)
		{
			Vector3 spot = new Vector3(-60 + 3 * i, 0, -60);
			GameObject place = Build.At(names[i] + "Home", spot, home);
			Build.At(silhouettes[i], spot, home);
			GameObject prop = Build.At(names[i], new Vector3(-40 + 15 * i, 0, 120), props);
			prop.AddComponent<BoxCollider>().isTrigger = true;
			Build.Obj("Sparkle", prop, null, typeof(ParticleSystem));
			if (names[i] == "MermaidBed") prop.AddComponent<BedController>().enabled = false;
			prop.AddComponent<DecorationController>().positionInHome = place.transform;
		}
	}

	/// <summary>
	/// The creatures roaming the level (direct children of Population, which Refrences hides by the
	/// career target's tag), well away from the level starts: one of each kind, an Enemy-tagged
	/// poacher (spell target), a fish group and one deer too far away for NPCManager to wake.
	/// </summary>
	static GameObject Population()
	{
		GameObject population = Build.Obj("Population");
		for (int i = 0; i < JunglePrefabs.Kinds.Length; i++)
			JunglePrefabs.Creature(JunglePrefabs.Kinds[i], population, new Vector3(-25 + 10 * i, 0, 50 + 10 * (i % 2)));
		JunglePrefabs.Creature("Deer", population, new Vector3(0, 0, 400)).name = "FarDeer";
		GameObject poacher = Build.At("Poacher", new Vector3(0, 0, 45), population, "Enemy", typeof(BoxCollider), typeof(NPCEnemy));
		JunglePrefabs.Gunman(poacher, poacher.AddComponent<Animator>());
		GameObject fish = Build.At("TropicalFishGroup", new Vector3(0, -1, -90), population, null, typeof(BoxCollider), typeof(NPC));
		fish.AddComponent<Animator>();
		// Animators of the roaming creatures stay off until NPCManager wakes those near the player.
		foreach (Animator a in population.GetComponentsInChildren<Animator>()) a.enabled = false;
		return population;
	}

	/// <summary>Challenge markers, hint-arrow targets, spawner, camera waypoints, fading text.</summary>
	static void Side()
	{
		Build.At("ChallengeArea0", new Vector3(-30, 0, 20), null, "Challenge", typeof(BoxCollider));
		Build.At("ChallengeArea1", new Vector3(30, 0, 20), null, "Challenge", typeof(BoxCollider));
		Build.Obj("ChallengeManager", null, null, typeof(ChallengeManager));
		MenuScene.HeldPanels();
		GameObject Target(string name, Vector3 at, string tag, System.Type controller)
		{
			GameObject t = Build.At(name, at, null, tag, controller);
			Build.Obj("Sparkle", t, null, typeof(ParticleSystem)).SetActive(false);
			return t;
		}
		Target("Pearl", new Vector3(-15, 0, 25), null, typeof(GoAndGetItemsController));
		Target("Pearl", new Vector3(35, 0, 35), null, typeof(GoAndGetItemsController));
		Target("Dolphin", new Vector3(0, -1, -85), "Dolphin", typeof(AskItemController));
		Target("SinkBoat", new Vector3(-10, -1, -75), "SinkBoatExclamationMark", typeof(BoxCollider));
		Build.At("Spawner", new Vector3(40, 0, 30), null, null, typeof(Spawner)).GetComponent<Spawner>().object_to_spawn = (GameObject)Resources.Load("Jungle/Deer");
		GameObject waypoints = Build.Obj("Waypoints", null, null, typeof(WaypointCam));
		for (int i = 0; i < 3; i++) Build.At("Waypoint" + i, new Vector3(0, 20, -20 + 20 * i), waypoints);
		GameObject fade = Build.At("FadeText", new Vector3(0, 5, 10), null, null, typeof(MeshRenderer));
		fade.GetComponent<MeshRenderer>().sharedMaterial = new Material("Text");
		fade.AddComponent<fadeOutText>();
	}

	/// <summary>
	/// A SoundManager with its music source and the five sources it names, every clip a blank one
	/// named after its field. isDualSound: menu music at start (else gameplay music).
	/// </summary>
	public static GameObject SoundManagerObject(bool isDualSound)
	{
		GameObject o = Build.Obj("SoundManager", null, null, typeof(AudioSource));
		SoundManager sound = o.AddComponent<SoundManager>();
		sound.isDualSound = isDualSound;
		JunglePrefabs.BlankClips(sound);
		AudioSource Source(string name) { return Build.Obj(name, o, null, typeof(AudioSource)).GetComponent<AudioSource>(); }
		sound.gamePlayEffectsSource = Source("GamePlayEffects");
		sound.BackgroundSoundSource = Source("BackgroundSound");
		sound.rainthunderSoundSource = Source("RainThunder");
		sound.runSoundSource = Source("RunSound");
		sound.healthSoundSource = Source("HealthSound");
		sound.healthSoundSource.clip = new AudioClip("health");
		// The music, the rain and the run/swim and health loops play until stopped.
		foreach (AudioSource loop in new[] { o.GetComponent<AudioSource>(), sound.rainthunderSoundSource, sound.runSoundSource, sound.healthSoundSource })
			loop.loop = true;
		return o;
	}
}
