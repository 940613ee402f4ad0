using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level HUD, on the object tagged Hud (beside the HUD's CanvasGroup). The player's health is the
/// fill of playerHealthBar: 1 is full, 0 is dead. Its panel shows on a hit and hides again
/// playerBarShowTime seconds after the last one. The enemy bar shows the last enemy hit.
/// </summary>
public class EventHandler : MonoBehaviour
{
	public Image playerHealthBar;
	public GameObject playerHealthPanel;
	public Image enemyHealthBar;
	public GameObject enemyHealthPanel;
	public Text lbl_KillCount, lbl_Coins, lbl_Gems, lbl_FireSpell, lbl_ThunderSpell;

	private float playerHitTimeStamp;
	private const float playerBarShowTime = 3.0f;
	private const float lowHealth = 0.3f;		// at or below it the health loop plays
	private const float feedHealth = 0.25f;		// health a free-mode kill gives back

	void Start()
	{
		playerHealthBar.fillAmount = 1;
		playerHealthPanel.SetActive(false);
		hideEnemyHealthBar();
		// In career mode the kill label counts down the kills the mission still needs.
		if (Constants.currentModeType == Constants.ModeType.CAREERMODE)
		{
			Variables.killCount = Variables.currentMissionCount;
		}
		SetKillCount();
		UpdateLabels();
	}

	void Update()
	{
		// A dead player's empty bar stays in view.
		if (!isPlayerDead() && Time.time > playerHitTimeStamp + playerBarShowTime)
		{
			playerHealthPanel.SetActive(false);
		}
	}

	public void reduceHealth(float amount)
	{
		playerHealthBar.fillAmount = Mathf.Clamp01(playerHealthBar.fillAmount - amount);
		setHealthSound();
	}

	public bool isPlayerDead()
	{
		return playerHealthBar.fillAmount <= 0;
	}

	public void showPlayerHealthBar()
	{
		playerHealthPanel.SetActive(true);
	}

	public void setPlayerHitTimeStamp()
	{
		playerHitTimeStamp = Time.time;
	}

	/// <summary>
	/// A free-mode kill feeds the player: some health comes back, unless the player is already dead.
	/// </summary>
	public void updateHealthBar()
	{
		if (!isPlayerDead() && !Variables.isDead)
		{
			playerHealthBar.fillAmount = Mathf.Clamp01(playerHealthBar.fillAmount + feedHealth);
			setHealthSound();
		}
	}

	public void showEnemyHealthBar()
	{
		enemyHealthPanel.SetActive(true);
	}

	public void setEnemyHealth(int currentHealth, int totalHealth)
	{
		enemyHealthBar.fillAmount = totalHealth > 0 ? (float)currentHealth / totalHealth : 0;
	}

	public void hideEnemyHealthBar()
	{
		enemyHealthPanel.SetActive(false);
	}

	public void SetKillCount()
	{
		lbl_KillCount.text = Variables.killCount.ToString();
	}

	public void UpdateLabels()
	{
		lbl_Coins.text = UserPrefs.totalCoins.ToString();
		lbl_Gems.text = UserPrefs.totalGems.ToString();
		lbl_FireSpell.text = UserPrefs.fireSpellCounter.ToString();
		lbl_ThunderSpell.text = UserPrefs.thunderSpellCounter.ToString();
	}

	/// <summary>
	/// Leaving the level: the bars go, the health loop stops and the HUD stops updating.
	/// </summary>
	public void StopEverything()
	{
		playerHealthPanel.SetActive(false);
		hideEnemyHealthBar();
		playHealthLoop(false);
		enabled = false;
	}

	// The health loop (SoundManager's healthSoundSource) plays while health is low but not gone.
	void setHealthSound()
	{
		playHealthLoop(playerHealthBar.fillAmount <= lowHealth && !isPlayerDead());
	}

	void playHealthLoop(bool play)
	{
		// Looked up, not SoundManager.Instance, so a scene without one gets none made here.
		SoundManager soundManager = FindObjectOfType<SoundManager>();
		if (soundManager == null)
		{
			return;
		}
		if (play)
		{
			soundManager.playHealthSound();
		}
		else
		{
			soundManager.stopHealthSound();
		}
	}
}
