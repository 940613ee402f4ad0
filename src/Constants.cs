using UnityEngine;

/// <summary>
/// Fixed game data and the mode and mission of the level being played.
/// </summary>
public static class Constants
{
	public enum ModeType
	{
		CAREERMODE,
		FREEMODE
	}

	public enum LevelType
	{
		AXEMAN_KILLING,
		RUNNING_HUMAN_KILLING,
		FISHERMAN_KILLING,
		HUNTERMAN_KILLING,
		WOLF_KILLING,
		DEER_KILLING,
		LION_KILLING,
		CROCODILE_KILLING,
		BEAR_KILLING,
		BUFFALO_KILLING,
		GOAT_KILLING,
		COW_KILLING
	}

	public static ModeType currentModeType = ModeType.CAREERMODE;
	public static LevelType currentLevelType = LevelType.AXEMAN_KILLING;

	// The target of each level 0..17, as the listeners' setMissionType maps them.
	public static readonly LevelType[] LEVEL_TYPES =
	{
		LevelType.AXEMAN_KILLING, LevelType.RUNNING_HUMAN_KILLING, LevelType.WOLF_KILLING,
		LevelType.DEER_KILLING, LevelType.HUNTERMAN_KILLING, LevelType.FISHERMAN_KILLING,
		LevelType.LION_KILLING, LevelType.CROCODILE_KILLING, LevelType.BEAR_KILLING,
		LevelType.DEER_KILLING, LevelType.HUNTERMAN_KILLING, LevelType.BUFFALO_KILLING,
		LevelType.WOLF_KILLING, LevelType.GOAT_KILLING, LevelType.BEAR_KILLING,
		LevelType.CROCODILE_KILLING, LevelType.RUNNING_HUMAN_KILLING, LevelType.COW_KILLING
	};

	// Kills each level needs: [episode - 1, level].
	public static readonly int[,] totalFoodPerLevel =
	{
		{ 1, 2, 2, 3, 2, 3, 2, 3, 2, 4, 3, 3, 4, 4, 3, 4, 5, 5 }
	};

	public static readonly string[] LevelDescriptions =
	{
		"Kill 1 Axeman",
		"Kill 2 Running Humans",
		"Kill 2 Wolves",
		"Kill 3 Deer",
		"Kill 2 Hunters",
		"Kill 3 Fishermen",
		"Kill 2 Lions",
		"Kill 3 Crocodiles",
		"Kill 2 Bears",
		"Kill 4 Deer",
		"Kill 3 Hunters",
		"Kill 3 Buffaloes",
		"Kill 4 Wolves",
		"Kill 4 Goats",
		"Kill 3 Bears",
		"Kill 4 Crocodiles",
		"Kill 5 Running Humans",
		"Kill 5 Cows"
	};

	// Skin prices in coins; only skin 3 is bought with coins, 1 and 2 are unlocked by a video.
	public static readonly int[] PLAYER_PRICES = { 0, 300, 600, 1000 };

	// Coins for a completed level.
	public const int CHALLENGE_REWARD = 100;

	// [area 0..10][challenge]: the name of the object the hint arrow points at. Areas 0-3 and
	// area 5's last challenge are fetch quests (the nearest object of that name); the others aim
	// at the creature (ArrowDirectionController retargets some by tag).
	public static readonly string[][] ARROW_TARGETS =
	{
		new string[] { "Pearl", "Seashell", "Starfish", "Coral", "Crown" },
		new string[] { "Treasure", "Key", "Lantern", "Compass", "Anchor" },
		new string[] { "Apple", "Mushroom", "Flower", "Feather", "Egg" },
		new string[] { "Bone", "Skull", "Spear", "Shield", "Map" },
		new string[] { "SinkBoat", "Fisherman" },
		new string[] { "Dolphin", "Dolphin", "Dolphin", "Dolphin", "Ring" },
		new string[] { "Octopus", "Octopus", "Octopus" },
		new string[] { "Turtle", "Turtle", "Turtle" },
		new string[] { "RedSeaDragon", "RedSeaDragon" },
		new string[] { "Shark", "Whale" },
		new string[] { "Jellyfish", "Seahorse" }
	};

	// [area 0..10][challenge]: what each challenge asks, about the same target as ARROW_TARGETS.
	public static readonly string[][] CHALLENGE_DESCRIPTION =
	{
		new string[] { "Find the Pearl and bring it home.", "Find the Seashell and bring it home.", "Find the Starfish and bring it home.", "Find the Coral and bring it home.", "Find the Crown and bring it home." },
		new string[] { "Find the Treasure and bring it home.", "Find the Key and bring it home.", "Find the Lantern and bring it home.", "Find the Compass and bring it home.", "Find the Anchor and bring it home." },
		new string[] { "Find the Apple and bring it home.", "Find the Mushroom and bring it home.", "Find the Flower and bring it home.", "Find the Feather and bring it home.", "Find the Egg and bring it home." },
		new string[] { "Find the Bone and bring it home.", "Find the Skull and bring it home.", "Find the Spear and bring it home.", "Find the Shield and bring it home.", "Find the Map and bring it home." },
		new string[] { "Reach the sinking boat in time.", "Find the Fisherman." },
		new string[] { "Catch the Dolphin.", "Race the Dolphin.", "Follow the Dolphin.", "Play with the Dolphin.", "Find the Ring and bring it home." },
		new string[] { "Catch the Octopus.", "Chase the Octopus.", "Follow the Octopus." },
		new string[] { "Catch the Turtle.", "Race the Turtle.", "Follow the Turtle." },
		new string[] { "Find the Red Sea Dragon.", "Defeat the Red Sea Dragon." },
		new string[] { "Find the Shark.", "Find the Whale." },
		new string[] { "Find the Jellyfish.", "Find the Seahorse." }
	};
}
