/*
 * Handles the mode menu. Free mode opens only once unlockLevelsArrays[0] exceeds 6, that is 7 or
 * more, which also hides the lock image; before that, its button opens the video ad confirmation.
 * The career and back buttons always switch menus.
 */
using UnityEngine;
using UnityEngine.UI;

using CielaSpike;

public class ModeSelection : MonoBehaviour {

	public Image freemode_lock_image;

	void Awake ()
	{
		if (UserPrefs.unlockLevelsArrays [0] > 6) {
			freemode_lock_image.enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		 

	}

	public void onFreeModeBtnClick () 
	{
		if (UserPrefs.unlockLevelsArrays [0] > 6) {
			Constants.currentModeType = Constants.ModeType.FREEMODE;
			SingeltonBase<MenuManager>.Instance.SkipNextMenu();
		} else {
			
			Instantiate(Resources.Load("uGUIMenus/VideoAdConfirmation"));
		}

	}


    public void onCareerModeBtnClick () 
	{

		Constants.currentModeType = Constants.ModeType.CAREERMODE;
		SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	}

	public void onBackBtnClick () 
	{
		SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
	}



}
