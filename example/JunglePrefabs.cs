using System;
using System.Reflection;
using UnityEngine;
using RAIN.Core;

/// <summary>
/// The gameplay prefabs the scripts load from Resources (the snake, effects, limbed model, spray,
/// Referrer), and the host's own assets for the Jungle scene: each level's targets ("Jungle/Level<n>"),
/// the free-mode set ("Jungle/FreeMode") and one creature of each kind ("Jungle/<Kind>") for free-mode respawns.
/// </summary>
public static class JunglePrefabs
{
	// The creature kinds by tag, in Constants.LevelType order, so Kinds[(int)levelType] is a level's target.
	public static readonly string[] Kinds = { "AxeMan", "RunningHuman", "FisherMan", "Hunter", "Wolf", "Deer", "Loin", "Crocodile", "Bear", "Buffalo", "Goat", "Cow" };

	// Where the player starts in level n (PlayerPositions/Level<n>), facing +z.
	public static Vector3 LevelStart(int level) { return new Vector3(10 * level, 0, 0); }

	public static void Register()
	{
		EngineHost.RegisterPrefab("Player/Anaconda", Anaconda);
		foreach (string fx in new[] { "BloodCloud", "BloodSplat", "ClawEffect", "FireBallExplosion", "ThunderBallExplosion" })
			EngineHost.RegisterPrefab("Effects/" + fx, () => Effect(fx));
		EngineHost.RegisterPrefab("Effects/FireBall", () => Spell<FireBallController>("FireBall"));
		EngineHost.RegisterPrefab("Effects/ThunderBall", () => Spell<ThunderBallController>("ThunderBall"));
		EngineHost.RegisterPrefab("SteamSpray", () => Effect("SteamSpray"));
		EngineHost.RegisterPrefab("LimbedModel", LimbedModel);
		EngineHost.RegisterPrefab("Referrer", Referrer);
		for (int i = 0; i < 18; i++)
		{
			int level = i;
			EngineHost.RegisterPrefab("Jungle/Level" + level, () => LevelData(level));
		}
		EngineHost.RegisterPrefab("Jungle/FreeMode", FreeModeData);
		foreach (string kind in Kinds)
			EngineHost.RegisterPrefab("Jungle/" + kind, () => Creature(kind, null, Vector3.zero));
	}

	/// <summary>The snake: controller, animation, land/water contact, and the children the scripts look up.</summary>
	static GameObject Anaconda()
	{
		GameObject p = Build.Obj("Anaconda", null, "Player", typeof(CharacterController), typeof(Rigidbody), typeof(Animator), typeof(AudioSource));
		p.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		Build.Obj("EmptyBody", p, null, typeof(EmptyBodyRotationController));
		Build.Obj("Water Fountain Mod", p, null, typeof(ParticleSystem));
		Build.At("AxemanFisherManAndHunterPosition", new Vector3(0, 0, 3), p);
		GameObject runningMan = Build.Obj("RunningManPositionAfterAttack", p);
		runningMan.transform.localScale = Vector3.one * 0.01f; // a model bone: the carried body's (0,-58,0) is 0.58 below
		GameObject jaw = Build.At("Jaw", new Vector3(0, 0.5f, 2), p);
		Build.Obj("HumanFollowPoint", jaw);
		GameObject arrow = Build.At("HintArrow", new Vector3(0, 3, 0), p, "AlignedArrow");
		Build.Obj("ArrowMesh", arrow, null, typeof(MeshRenderer));
		p.AddComponent<PlayerController>().jaw = jaw;
		p.AddComponent<PlayerIsOnLandOrWater>().RunningManPOsitionAfterAttack = runningMan.transform;
		return p;
	}

	static GameObject Effect(string name)
	{
		return Build.Obj(name, null, null, typeof(ParticleSystem), typeof(DestroyPaticles));
	}

	static GameObject Spell<T>(string name) where T : Spell
	{
		GameObject s = Build.Obj(name, null, null, typeof(ParticleSystem));
		s.AddComponent<BoxCollider>().isTrigger = true;
		s.AddComponent<T>();
		return s;
	}

	/// <summary>A killed body in pieces: one random limb is pushed off; the model goes after 5 s.</summary>
	static GameObject LimbedModel()
	{
		GameObject m = Build.Obj("LimbedModel", null, null, typeof(setModelTexture));
		string[] limbs = { "Head", "Torso", "Legs" };
		GameObject[] parts = new GameObject[limbs.Length];
		for (int i = 0; i < limbs.Length; i++)
		{
			parts[i] = Build.At(limbs[i], new Vector3(0, i * 0.5f, 0), m, null, typeof(MeshRenderer), typeof(DeAttachParent));
			parts[i].GetComponent<MeshRenderer>().sharedMaterial = new Material("Body");
		}
		m.AddComponent<ApplyForceOnRandomPart>().body_parts = parts;
		return m;
	}

	static GameObject Referrer()
	{
		GameObject r = Build.Obj("Referrer", null, "Referrer");
		r.AddComponent<ReferenceScript>().sprites = new[] { new Sprite("disable"), new Sprite("enable") };
		return r;
	}

	/// <summary>
	/// A level's targets: as many of its kind as the level's mission needs, all in the player's bite
	/// range at the level start (the stand-in has no ground, so the snake cannot walk to far ones):
	/// on an arc 0.9 units around the bite point one unit ahead of the start.
	/// </summary>
	static GameObject LevelData(int level)
	{
		GameObject root = Build.Obj("Level" + level);
		string kind = Kinds[(int)Constants.LEVEL_TYPES[level]];
		int count = Constants.totalFoodPerLevel[0, level];
		for (int i = 0; i < count; i++)
		{
			float angle = (count == 1 ? 0 : -60 + 120f * i / (count - 1)) * Mathf.Deg2Rad;
			Creature(kind, root, LevelStart(level) + new Vector3(0.9f * Mathf.Sin(angle), 0, 1 + 0.9f * Mathf.Cos(angle)));
		}
		return root;
	}

	/// <summary>Free mode: one creature in bite range of each level's start, the kinds in turn.</summary>
	static GameObject FreeModeData()
	{
		GameObject root = Build.Obj("FreeMode");
		for (int level = 0; level < 18; level++)
		{
			Creature(Kinds[level % Kinds.Length], root, LevelStart(level) + new Vector3(0, 0, 1.9f));
		}
		return root;
	}

	/// <summary>
	/// One creature, tagged by kind and named so (cows "COW", as FarmNPC reads), with its AI rig,
	/// animator, health and the triggers of its kind.
	/// </summary>
	public static GameObject Creature(string kind, GameObject parent, Vector3 position)
	{
		GameObject c = Build.At(kind == "Cow" ? "COW" : kind, position, parent, kind);
		c.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		Animator anim = c.AddComponent<Animator>();
		AIRig rig = Build.Obj("AI", c, null, typeof(AIRig)).GetComponent<AIRig>();
		c.AddComponent<NPC>();
		bool human = Array.IndexOf(Kinds, kind) < 4;
		c.AddComponent<EnemyHealthController>().health = human ? 2 : 3;
		if (human) c.AddComponent<Rigidbody>();
		switch (kind)
		{
			case "AxeMan":
				Trigger("AttackTrigger", c, 4).AddComponent<AxemanAttackTrigger>().Parent = c.transform;
				break;
			case "RunningHuman":
				HumansNPC h = c.AddComponent<HumansNPC>();
				h.rig = rig; h.anim = anim;
				Trigger("ActiveTrigger", c, 12).AddComponent<HumansNPCActivrTrigger>();
				Trigger("FrontTrigger", c, 3).AddComponent<HumansFrontTriggerToAvoidPlayer>();
				break;
			case "Hunter":
				Gunman(c, anim);
				break;
			case "Wolf": case "Loin": case "Crocodile": case "Bear":
				WildNPC w = c.AddComponent<WildNPC>();
				w.rig = rig; w.anim = anim;
				c.AddComponent<EnemyAttackController>().attackDamage = 1;
				Trigger("OuterTrigger", c, 20).AddComponent<WildOuterTrigger>();
				Trigger("InnerTrigger", c, 4).AddComponent<WildInnerTrigger>();
				break;
			case "Deer": case "Buffalo": case "Goat": case "Cow":
				FarmNPC f = c.AddComponent<FarmNPC>();
				f.rig = rig; f.anim = anim;
				Trigger("OuterTrigger", c, 12).AddComponent<FarmOuterTrigger>();
				Trigger("FrontTrigger", c, 3).AddComponent<FrontTriggerToAvoidPlayer>();
				break;
		}
		return c;
	}

	/// <summary>A shooter: faces and fires at the player while it is in its FireTrigger.</summary>
	public static void Gunman(GameObject c, Animator anim)
	{
		c.AddComponent<SoldierAI>().anim = anim;
		c.AddComponent<GunController>().gunShotEffect = Build.Obj("GunShot", c, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		Trigger("FireTrigger", c, 25).AddComponent<SoldierActiveTrigger>();
	}

	/// <summary>A child trigger volume of the given size.</summary>
	public static GameObject Trigger(string name, GameObject parent, float size)
	{
		GameObject t = Build.Obj(name, parent);
		BoxCollider box = t.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = Vector3.one * size;
		return t;
	}

	/// <summary>Every AudioClip field of a script gets a blank clip named after the field.</summary>
	public static void BlankClips(MonoBehaviour script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
		}
	}
}
