/*
 * Handles the selection menu's buttons by dispatching on the clicked object's name. Back removes
 * any buy popup, saves preferences, resets the sound state, returns to the previous menu and moves
 * the camera back to "Position01". Play makes sure the chosen player is unlocked before moving on.
 * Restore and free coins each set a source flag before starting the store or ad request.
 */
using System.Collections;
using UnityEngine;

public class SelectionMenuButtonHandler : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }
        
    // Update is called once per frame
    void Update () {	
    }

    public void onBtnClick(GameObject sender)
    {
        if (sender.name.Equals ("btn_Back")) {
            //Destroy Buy PopUp if it exists
            GameObject buyPopUp = GameObject.FindWithTag("BuyPopup");
            if(buyPopUp != null){
                Destroy(buyPopUp);
            }

            // Preferences are saved before leaving the menu, so changes made here persist.
            UserPrefs.Save();
            SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.NONE);
            SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu ();
            //Move Camera to MainMenu position
            Hashtable hashtable = new Hashtable ();
            // iTween moves the camera to "Position01" over 5 seconds while keeping it facing that
            // same point.
            hashtable.Add ("time", 5);
            hashtable.Add ("axis", "x");
            hashtable.Add ("looktarget", GameObject.Find ("Position01").transform.position);
            hashtable.Add ("position", GameObject.Find ("Position01").transform.position);
            iTween.MoveTo (GameObject.Find ("Main Camera"), hashtable);
            //reset texture
            GameObject.Find("MainMenuPlayer").GetComponentInChildren<PlayerTextureHandler>().setTexture();

        } else if (sender.name.Equals ("btn_Play")) {
            // A locked player selection falls back to player 0; the later Save stores that change.
            if (!UserPrefs.playerUnlockArray [UserPrefs.playerID]) {
                UserPrefs.playerID = 0;
            }
            if(GameObject.FindGameObjectWithTag("LevelThankyou")){
                Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
            }
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu ();
            UserPrefs.Save ();
        } else if (sender.name.Equals ("btn_Restore")) {
            // The source flag is set before the restore call starts.
            Variables.isBtnRestoreSource = true;
            SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Store");
        } else if(sender.name.Equals("btn_FreeCoins")){
            setVideoAdVariables ();
            UnityAdsHelper.ShowAd ("rewardedVideoZone");
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Rewarded Ad:Request");
        }
    }

    /// <summary>
    /// Marks free coins as the ad's source and clears the other two flags, so only this one is set.
    /// </summary>
    private void setVideoAdVariables(){
        Variables.isFreeModeBtnSource    = false;
        Variables.isPlayerUnlockBtnSource = false;
        Variables.isFreeCoinsBtnSource    = true;
    }
}
