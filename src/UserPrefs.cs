/*
 * Saved fields get their defaults from the static constructor, so they hold usable values even
 * before Load runs. Load resets everything through SetDefaults and then overwrites each field from
 * its PlayerPrefs key, using the current default as the fallback. Save writes the same keys back
 * and flushes them. Arrays are read into the default arrays in place, so the lengths set in
 * SetDefaults decide how many saved entries come back. Bools are stored as the ints 1 and 0.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;

/// <summary>
/// The player's saved progress and settings, kept through PlayerPrefs (one key per value, arrays as
/// comma lists, the decorations as JSON). Load starts from the defaults and reads what was saved.
/// </summary>
public static class UserPrefs
{
	public static int currentEpisode;
	public static int currentLevel;
	// Per episode (index = episode - 1): how many levels are unlocked.
	public static int[] unlockLevelsArrays;
	public static bool[] episodeUnlockArray;
	public static int playerID;
	public static bool[] playerUnlockArray;
	public static int currentPlayer;
	public static int currentCameraControl;
	public static int accelerometerFactor;
	public static int totalCoins;
	public static int totalGems;
	public static int fireSpellCounter;
	public static int thunderSpellCounter;
	public static bool tutorialDone;
	public static int tutorialLevel;
	public static bool isSound;
	public static bool isFbFan;
	public static bool isTwitterAnnouncer;
	public static bool isRatesUS;
	public static bool gemAwardedOnTwitterShare;
	public static int currentChallenge1, currentChallenge2, currentChallenge3, currentChallenge4, currentChallenge5, currentChallenge6,
		currentChallenge7, currentChallenge8, currentChallenge9, currentChallenge10, currentChallenge11;
	// Decoration name -> unlocked (bool).
	public static Hashtable decorationPropsUnlockArray;

	// Not saved: facts of this build and session.
	public static bool isAmazonBuild = false;
	public static bool isGoogleSignedIn = false;
	public static bool canRecord = false;

	static readonly string[] decorations = { "Mirror", "piano", "linen_cabinet", "linen_cabinet1", "Settee", "MermaidBed" };

	/// <summary>
	/// This runs before the first access to any member, so code that reads a field without calling
	/// Load still sees the defaults.
	/// </summary>
	static UserPrefs()
	{
		SetDefaults();
	}

	static void SetDefaults()
	{
		currentEpisode = 1;
		currentLevel = 0;
		// Load fills these arrays in place through ReadInts and ReadBools, so their lengths here
		// are how many entries Load restores. For example, playerUnlockArray always ends with four
		// entries.
		unlockLevelsArrays = new int[] { 1 };
		episodeUnlockArray = new bool[] { true };
		playerID = 0;
		playerUnlockArray = new bool[] { true, false, false, false };
		currentPlayer = 1;
		currentCameraControl = 0;
		accelerometerFactor = 2;
		totalCoins = 0;
		totalGems = 0;
		fireSpellCounter = 0;
		thunderSpellCounter = 0;
		tutorialDone = false;
		tutorialLevel = 1;
		isSound = true;
		isFbFan = isTwitterAnnouncer = isRatesUS = gemAwardedOnTwitterShare = false;
		currentChallenge1 = currentChallenge2 = currentChallenge3 = currentChallenge4 = currentChallenge5 = currentChallenge6 =
			currentChallenge7 = currentChallenge8 = currentChallenge9 = currentChallenge10 = currentChallenge11 = 0;
		// A new table is made on each call, so after Load only the default names and the names in
		// the saved JSON remain. Every default name starts locked.
		decorationPropsUnlockArray = new Hashtable();
		foreach (string name in decorations)
		{
			decorationPropsUnlockArray[name] = false;
		}
	}

	public static void Load()
	{
		// The defaults must be set first, because they are the fallbacks. A key missing from
		// PlayerPrefs then ends as its default, not as a value left from an earlier Load.
		SetDefaults();
		currentEpisode = PlayerPrefs.GetInt("currentEpisode", currentEpisode);
		currentLevel = PlayerPrefs.GetInt("currentLevel", currentLevel);
		ReadInts("unlockLevelsArrays", unlockLevelsArrays);
		ReadBools("episodeUnlockArray", episodeUnlockArray);
		playerID = PlayerPrefs.GetInt("playerID", playerID);
		ReadBools("playerUnlockArray", playerUnlockArray);
		currentPlayer = PlayerPrefs.GetInt("currentPlayer", currentPlayer);
		currentCameraControl = PlayerPrefs.GetInt("currentCameraControl", currentCameraControl);
		accelerometerFactor = PlayerPrefs.GetInt("accelerometerFactor", accelerometerFactor);
		totalCoins = PlayerPrefs.GetInt("totalCoins", totalCoins);
		totalGems = PlayerPrefs.GetInt("totalGems", totalGems);
		fireSpellCounter = PlayerPrefs.GetInt("fireSpellCounter", fireSpellCounter);
		thunderSpellCounter = PlayerPrefs.GetInt("thunderSpellCounter", thunderSpellCounter);
		tutorialDone = GetBool("tutorialDone", tutorialDone);
		tutorialLevel = PlayerPrefs.GetInt("tutorialLevel", tutorialLevel);
		isSound = GetBool("isSound", isSound);
		isFbFan = GetBool("isFbFan", isFbFan);
		isTwitterAnnouncer = GetBool("isTwitterAnnouncer", isTwitterAnnouncer);
		isRatesUS = GetBool("isRatesUS", isRatesUS);
		gemAwardedOnTwitterShare = GetBool("gemAwardedOnTwitterShare", gemAwardedOnTwitterShare);
		// Starts as eleven zeros, so a missing or short saved list leaves the remaining challenges
		// at 0. For example, a saved "3,1" gives currentChallenge1 = 3, currentChallenge2 = 1 and
		// all the others 0.
		int[] challenges = new int[11];
		ReadInts("currentChallenges", challenges);
		currentChallenge1 = challenges[0]; currentChallenge2 = challenges[1]; currentChallenge3 = challenges[2];
		currentChallenge4 = challenges[3]; currentChallenge5 = challenges[4]; currentChallenge6 = challenges[5];
		currentChallenge7 = challenges[6]; currentChallenge8 = challenges[7]; currentChallenge9 = challenges[8];
		currentChallenge10 = challenges[9]; currentChallenge11 = challenges[10];

		// An empty string means no decorations were ever saved. The defaults stay, so every
		// decoration stays locked.
		string json = PlayerPrefs.GetString("decorationProps", "");
		if (json != "")
		{
			DecorationPropsSerializer saved = JsonConvert.DeserializeObject<DecorationPropsSerializer>(json);
			if (saved != null && saved.propsData != null)
			{
				// JSON gives the values back as bool.
				foreach (DictionaryEntry entry in saved.propsData)
				{
					// A saved name overwrites its default, and a name that is not in decorations
					// is added to the table.
					decorationPropsUnlockArray[entry.Key] = System.Convert.ToBoolean(entry.Value);
				}
			}
		}
	}

	/// <summary>
	/// Every key written here must match the key Load reads. A key renamed in only one of the two
	/// makes Load fall back to the default.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetInt("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetString("unlockLevelsArrays", Join(unlockLevelsArrays));
		PlayerPrefs.SetString("episodeUnlockArray", Join(episodeUnlockArray));
		PlayerPrefs.SetInt("playerID", playerID);
		PlayerPrefs.SetString("playerUnlockArray", Join(playerUnlockArray));
		PlayerPrefs.SetInt("currentPlayer", currentPlayer);
		PlayerPrefs.SetInt("currentCameraControl", currentCameraControl);
		PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("totalGems", totalGems);
		PlayerPrefs.SetInt("fireSpellCounter", fireSpellCounter);
		PlayerPrefs.SetInt("thunderSpellCounter", thunderSpellCounter);
		SetBool("tutorialDone", tutorialDone);
		PlayerPrefs.SetInt("tutorialLevel", tutorialLevel);
		SetBool("isSound", isSound);
		SetBool("isFbFan", isFbFan);
		SetBool("isTwitterAnnouncer", isTwitterAnnouncer);
		SetBool("isRatesUS", isRatesUS);
		SetBool("gemAwardedOnTwitterShare", gemAwardedOnTwitterShare);
		// The order here must match the indexes Load uses, where challenges[0] goes to
		// currentChallenge1.
		PlayerPrefs.SetString("currentChallenges", Join(new int[] {
			currentChallenge1, currentChallenge2, currentChallenge3, currentChallenge4, currentChallenge5, currentChallenge6,
			currentChallenge7, currentChallenge8, currentChallenge9, currentChallenge10, currentChallenge11 }));
		PlayerPrefs.SetString("decorationProps", JsonConvert.SerializeObject(new DecorationPropsSerializer(decorationPropsUnlockArray)));
		PlayerPrefs.Save();
	}

	static bool GetBool(string key, bool fallback)
	{
		// The fallback goes in as an int, so a missing key returns the default. Any nonzero stored
		// value reads as true.
		return PlayerPrefs.GetInt(key, fallback ? 1 : 0) != 0;
	}

	static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	static string Join(int[] values)
	{
		return string.Join(",", values);
	}

	/// <summary>
	/// For example, { true, false, false, false } is saved as "1,0,0,0", which ReadBools reads
	/// back.
	/// </summary>
	static string Join(bool[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			parts[i] = values[i] ? "1" : "0";
		}
		return string.Join(",", parts);
	}

	// Saved entries overwrite the defaults in place; missing ones keep them, extra ones are dropped.
	static void ReadInts(string key, int[] into)
	{
		string saved = PlayerPrefs.GetString(key, "");
		if (saved == "")
		{
			return;
		}
		string[] parts = saved.Split(',');
		for (int i = 0; i < parts.Length && i < into.Length; i++)
		{
			int value;
			// A part that does not parse keeps the default in that slot. For example, "1,x,3" read
			// into { 5, 6, 7 } gives { 1, 6, 3 }.
			if (int.TryParse(parts[i], out value))
			{
				into[i] = value;
			}
		}
	}

	static void ReadBools(string key, bool[] into)
	{
		// The bools are turned into 1 and 0 first, so a missing or unparsable entry keeps its
		// default. A saved value such as 2 reads as true.
		int[] values = new int[into.Length];
		for (int i = 0; i < into.Length; i++)
		{
			values[i] = into[i] ? 1 : 0;
		}
		ReadInts(key, values);
		for (int i = 0; i < into.Length; i++)
		{
			into[i] = values[i] != 0;
		}
	}
}
