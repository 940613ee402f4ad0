/*
 * Runs a buy confirmation popup for the selected player. Start sets the prompt from
 * UserPrefs.playerID: ids 1 and 2 get a coin price taken from Constants.PLAYER_PRICES, and other
 * ids get the fixed in-app text with the coin icon hidden. A Yes click either requests a rewarded
 * ad or, for player 3, spends coins, saves the unlock, refreshes the player selection menu and
 * removes the popup. IsSourcePlayBtn, set by whoever opens the popup, decides whether a successful
 * purchase also moves on to the next menu.
 */
using UnityEngine;

using UnityEngine.UI;
using CielaSpike;

public class BuyPopUpController : MonoBehaviour
{

    private bool isSourcePlayBtn = false;

    string coinsUnlockText = "Unlock Texture\nfor\n\t    150 Coins?";
    string inAppUnlockText = "Do you want to\npurchase\nall textures\nfor 0.99$?"; 

    public Text buyText;

    public Image coinsSprite;

    void Start()
    {
        // Replaces the default text so that the price shown comes from the same table entry that
        // the coin purchase later deducts.
        coinsUnlockText = "Unlock Texture\nfor\n\t    " + Constants.PLAYER_PRICES[UserPrefs.playerID] + " Coins?";

        if (UserPrefs.playerID == 1)
        {
            buyText.text = coinsUnlockText;
            coinsSprite.enabled = true;
        }
        else if (UserPrefs.playerID == 2)
        {
            buyText.text = coinsUnlockText;
            coinsSprite.enabled = true;
        }
        else
        {
            buyText.text = inAppUnlockText;
            coinsSprite.enabled = false;
        }
    }

    public bool IsSourcePlayBtn
    {
        get { return isSourcePlayBtn; }
        set { isSourcePlayBtn = value; }
    }

    public void onBtnClick(GameObject sender)
    {
        if (sender.name.Equals("btn_Yes"))
        {
            if (UserPrefs.playerID != 3)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Rewarded Ad:Request");
                UnityAdsHelper.ShowAd("rewardedVideoZone");
            }
            else
            {
                // The check uses >=, so an exact balance is enough: with 150 coins and a price of
                // 150 the balance drops to 0. With fewer coins the game state switches to
                // OUTOFCOINS and nothing is saved.
                if (UserPrefs.totalCoins >= Constants.PLAYER_PRICES[UserPrefs.playerID])
                {
                    UserPrefs.totalCoins -= Constants.PLAYER_PRICES[UserPrefs.playerID];
                    UserPrefs.playerUnlockArray[UserPrefs.playerID] = true;
                    UserPrefs.Save();
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:" + UserPrefs.playerID.ToString());

                    PlayerBuyController pbc = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();
                    pbc.setButtonsStatus();
                    pbc.setBuyPanel();
                    pbc.setTotalCoins();

                    // Destroy is deferred to the end of the frame, so the menu switch below still
                    // runs in this call.
                    destroyBuyMenu();
                    if (isSourcePlayBtn)
                    {
                        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
                    }
                }
                else
                {
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
                }
            }
        }
    }

    void destroyBuyMenu()
    {
        Destroy(GameObject.FindWithTag("BuyPopup"));
		Resources.UnloadUnusedAssets();
    }

    void purchasePackage()
    {

    }

}
