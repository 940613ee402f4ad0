using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts an area's challenge and hides or shows the challenge markers: the active objects tagged
/// "Challenge". Hidden markers are kept here, since inactive objects cannot be found again.
/// </summary>
public class ChallengeManager : SingletonForScripts<ChallengeManager>
{
	private const string challengeTag = "Challenge";
	private List<GameObject> hiddenChallenges = new List<GameObject>();

	/// <summary>
	/// Selects the area's current challenge: areaID 0 to 10 reads currentChallenge1 to 11.
	/// </summary>
	public void startLocationChallenge(int areaID)
	{
		int[] currentChallengeID = {UserPrefs.currentChallenge1, UserPrefs.currentChallenge2, UserPrefs.currentChallenge3, UserPrefs.currentChallenge4, UserPrefs.currentChallenge5, UserPrefs.currentChallenge6, UserPrefs.currentChallenge7, UserPrefs.currentChallenge8, UserPrefs.currentChallenge9, UserPrefs.currentChallenge10, UserPrefs.currentChallenge11};
		Variables.areaID = areaID;
		Variables.selectedChallengeID = currentChallengeID[areaID];
	}

	public void hideChallenges()
	{
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject obj in allObjects)
		{
			if (obj.CompareTag(challengeTag))
			{
				obj.SetActive(false);
				hiddenChallenges.Add(obj);
			}
		}
	}

	public void showChallenges()
	{
		foreach (GameObject obj in hiddenChallenges)
		{
			if (obj != null)
			{
				obj.SetActive(true);
			}
		}
		hiddenChallenges.Clear();
	}
}
