/*
 * Sets up the level preview. The first 18 children each stand for a level, and their first child
 * is switched off, so at least 18 children must exist. In career mode only the current level keeps
 * that object, and it is active only at night. A Camera is then added to that level, and a
 * coroutine shows LevelTargetHud after 2 seconds and sets timeScale to 0 four seconds later.
 */
using UnityEngine;
using System.Collections;
using CielaSpike;

public class CameraPreviewCheck : MonoBehaviour {

	GameObject lvlTarget;

	int currentDayPhase;

	CanvasGroup hud;

	// Use this for initialization
	void Start () {

		for (int i = 0; i < 18; i++) {
			if (Constants.currentModeType.Equals (Constants.ModeType.FREEMODE)) {
				transform.GetChild (i).GetChild(0).gameObject.SetActive (false);
			} else {
				if (i!=UserPrefs.currentLevel) {
					transform.GetChild (i).GetChild(0).gameObject.SetActive (false);
				}
		
			}

		}
		DayNightController dayNightManager = GameObject.FindWithTag ("DayNightManager").GetComponent<DayNightController> ();

		if(!Constants.currentModeType.Equals (Constants.ModeType.FREEMODE)){
			if (dayNightManager.currentPhase.Equals (DayNightController.DayPhase.Night)) {
                transform.GetChild(UserPrefs.currentLevel).GetChild(0).gameObject.SetActive(true);
			} else {
                transform.GetChild(UserPrefs.currentLevel).GetChild(0).gameObject.SetActive(false);
			}
            transform.GetChild(UserPrefs.currentLevel).gameObject.AddComponent<Camera>();
            StartCoroutine(CameraPreview());
		}
	}

	IEnumerator CameraPreview()
	{
		yield return new WaitForSeconds (2f);
		lvlTarget = Instantiate(Resources.Load("uGUIMenus/LevelTargetHud"))as GameObject;
		yield return new WaitForSeconds (4f);
		Time.timeScale = 0;



	}

}
