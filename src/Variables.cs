using UnityEngine;

/// <summary>
/// Values shared for one session, not saved.
/// </summary>
public static class Variables
{
	// Per level (Reset puts them back).
	public static int currentMissionCount = 0;
	public static int killCount = 0;
	public static bool isDead = false;
	public static bool isPaused = false;
	public static bool hintActive = false;
	public static bool questSuccessful = true;
	public static int areaID = 0;
	public static int selectedChallengeID = 0;
	public static int depletedSpellID = 0;
	public static bool isSpawnPos1 = false;
	public static bool isSpawnPos2 = false;

	// Per session.
	public static int rateCount = 0;
	public static float cameraDistance;
	public static float cameraHeight;

	// Which button asked for the rewarded video or the restore.
	public static bool isPlayerUnlockBtnSource = false;
	public static bool isFreeCoinsBtnSource = false;
	public static bool isFreeModeBtnSource = false;
	public static bool isBtnRestoreSource = false;

	public static void Reset()
	{
		currentMissionCount = 0;
		killCount = 0;
		isDead = false;
		isPaused = false;
		hintActive = false;
		questSuccessful = true;
		areaID = 0;
		selectedChallengeID = 0;
		depletedSpellID = 0;
		isSpawnPos1 = false;
		isSpawnPos2 = false;
	}
}
