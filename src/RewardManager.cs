/*
 * Applies rewards from the buy flow. Free mode only sets the mode and skips the next menu;
 * unlocking a player or granting coins saves UserPrefs, logs a design event, then refreshes the
 * player selection menu's buttons, buy panel and coin total.
 */
using UnityEngine;

public class RewardManager : SingletonForScripts<RewardManager> {

	public void unlockFreeMode() {
		Constants.currentModeType = Constants.ModeType.FREEMODE;
	
		SingeltonBase<MenuManager>.Instance.SkipNextMenu();	
	}
	
	public void unlockPlayer(int playerId) {
		
		// playerId must be a valid index into the unlock array.
		UserPrefs.playerUnlockArray[playerId] = true;		
		UserPrefs.Save();
		
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:" + UserPrefs.playerID);
		
		PlayerBuyController playerSelectionScript = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();
	    
        playerSelectionScript.setButtonsStatus();
        playerSelectionScript.setBuyPanel();
        playerSelectionScript.setTotalCoins();
		
		destroyBuyMenu();
	}

    public void awardFreeCoins()
    {
        UserPrefs.totalCoins += 200;
        UserPrefs.Save();

        SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:" + UserPrefs.playerID);

        PlayerBuyController playerSelectionScript = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();

        playerSelectionScript.setButtonsStatus();
        playerSelectionScript.setBuyPanel();
        playerSelectionScript.setTotalCoins();
     
    }

	private void destroyBuyMenu() {


        Destroy(GameObject.FindWithTag("BuyPopup"));
		// Asks Unity to free loaded assets that nothing references any more.
		Resources.UnloadUnusedAssets();
	}
}
