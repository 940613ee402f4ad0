/*
 * Drives the lock display of the texture-selection menu from UserPrefs. Each texture button shows
 * its buy sign while its entry in playerUnlockArray is false. A buy panel appears for the selected
 * playerID when that texture is locked. Start builds the coin prompt, refreshes the buttons, the
 * panel and the coin total, and then hides the panel, so nothing is offered until
 * PlayerChoiceHandler calls setBuyPanel after a selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBuyController : MonoBehaviour
{

    public GameObject[] playerButtons;
    public GameObject buyPanel;
    public Text playerPrice;				//Player price for buy//
    public Text totalCoins;					//Player holding total coins//
    public Text playerUnlockText;
    public Image coinsSprite;
    private string coinsUnlockText;
    private string inAppUnlockText = "Do you want to\npurchase\nall textures\nfor 0.99$?";
    private string videoAdUnlockText = "Watch video ad to unclock texture";


    void Start()
    {
        coinsUnlockText = "Unlock Texture\nfor\n\t    " + Constants.PLAYER_PRICES[UserPrefs.playerID] + " Coins?";
        setButtonsStatus();
        setBuyPanel();
        setTotalCoins();
        buyPanel.SetActive(false);
    }

    public void setButtonsStatus()
    {
        // playerButtons is indexed by the positions of playerUnlockArray, so it needs at least as
        // many entries, and child 0 of each button is treated as its buy sign.
        for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)

        {
            if (UserPrefs.playerUnlockArray[i])
                playerButtons[i].transform.GetChild(0).gameObject.SetActive(false);//if playerUnlock is true then buy sign of that button will disable//

            else
                playerButtons[i].transform.GetChild(0).gameObject.SetActive(true);//if playerUnlock is false then buy sign of that button will enable//
        }
    }

    public void setBuyPanel()
    {
        // An unlocked texture hides the panel. A locked one shows it with a coin price (index 3
        // only) or with the video-ad prompt.
        if (UserPrefs.playerUnlockArray[UserPrefs.playerID])
        {
            buyPanel.SetActive(false);
            
        }

        else
        {
            if(UserPrefs.playerID == 3)
            {
                // The prompt is rebuilt with PLAYER_PRICES[3], since playerID is 3 here; the
                // string built in Start used whatever playerID held then.
                coinsUnlockText = "Unlock Texture\nfor\n\t  " + Constants.PLAYER_PRICES[UserPrefs.playerID] + " Coins?";
                buyPanel.SetActive(true);
                playerUnlockText.text = coinsUnlockText;
                coinsSprite.enabled = true;
            }
            else
            {
                buyPanel.SetActive(true);
                playerUnlockText.text = videoAdUnlockText;
                // The coin icon is hidden because the ad prompt carries no price.
                coinsSprite.enabled = false;
            }
        }
    }

    public void setTotalCoins()
    {
        // Appending an empty string turns the coin count into its text form.
        totalCoins.text = UserPrefs.totalCoins + "";
    }
}
