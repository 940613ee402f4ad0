/*
 * Yes sets free mode and skips the next menu; both buttons then destroy this dialog.
 */
using UnityEngine;

public class VideoAdConfirmationController : MonoBehaviour {

	public void onYesBtnClick()
	{
		Constants.currentModeType = Constants.ModeType.FREEMODE;
		SingeltonBase<MenuManager>.Instance.SkipNextMenu ();
		Destroy(gameObject);
	}
	public void onNoBtnClick()
	{
		Destroy(gameObject);
	}
}
