/*
 * Refills a spell that ran out. Buy costs 1 gem and 250 coins: fire (ID 0) gains 3 charges and
 * thunder (ID 1) gains 2. If either balance is short, a store purchase starts instead. A
 * successful buy saves, refreshes the HUD labels and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpellMenuController : MonoBehaviour
{
	public Text spellName;
	public Text spellCurrencyCost;
	
	void Start ()
	{
	}
	
	public void onBuyClick()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

		// Any ID other than 0 or 1 only plays the click sound.
		if(Variables.depletedSpellID.Equals(0))
		{
			// Both balances must be enough. For example, 1 gem and 300 coins become 0 gems and 50
			// coins, with 3 more fire charges.
			if(UserPrefs.totalGems >= 1 && UserPrefs.totalCoins >= 250)
			{
				UserPrefs.totalGems -= 1;
				UserPrefs.totalCoins -= 250;
				UserPrefs.fireSpellCounter = UserPrefs.fireSpellCounter + 3;
				UserPrefs.Save();
				GameObject.FindWithTag("Hud").GetComponent<EventHandler>().UpdateLabels();
				Close();
			}
			else
            {
                SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.mermaid.coins2500gems8");
            }
		}
		else if(Variables.depletedSpellID.Equals(1))
		{
			if(UserPrefs.totalGems >= 1 && UserPrefs.totalCoins >= 250)
			{
				UserPrefs.totalGems -= 1;
				UserPrefs.totalCoins -= 250;
				UserPrefs.thunderSpellCounter = UserPrefs.thunderSpellCounter + 2;
				UserPrefs.Save();
				GameObject.FindWithTag("Hud").GetComponent<EventHandler>().UpdateLabels();
				Close();
			}
			else
			{
                SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.mermaid.coins2500gems8");
            }
		}
	}
	
	public void onCancelClick()
	{
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		Close();
	}
	
	private void Close()
	{
		// Unused assets are unloaded before this popup object is destroyed.
		Resources.UnloadUnusedAssets();
		Destroy(gameObject);
	}
}
