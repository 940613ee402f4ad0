using UnityEngine;

/// <summary>
/// Holds the game state and the sound state. A new game state opens its popup through
/// SubMenuManager; a new sound state is played by SoundManager. Also keeps the coin purse and
/// grants in-app purchases.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum GameState
	{
		MAINMENU, VEHICLESELECTIONMENU, MODESELECTION, LEVELSELECTIONMENU, LOADING, GAMEPLAY, PAUSEMENU,
		CAMERAROTATION, LEVELCOMPLETE, LEVELFAIL, LEVELSKIP, RATEUS, OUTOFCOINS, STORE, LEVELSETTINGS,
		TUTORIAL, CRASHED, TIMEOVER
	}

	public enum SoundState
	{
		NONE, BUTTONCLICKSOUND, MUTESOUND, UNMUTESOUND, MUTEMUSIC, UNMUTEMUSIC, LEVELUPSOUND,
		PLAYERRUNSOUND, PREYDEATHSOUND, PLAYERATTACKSOUND, DIGSOUND, WATERSPLASHSOUND, SCREAMSOUND,
		HITSOUND, UPGRADESOUND, THUNDERSOUND, RAINSOUND, LEVELCOMPLETIONSOUND, LEVELFAIL, GRABEATSOUND,
		NIGHTBGSOUND, MENUSOUND, GAMEPLAYSOUND
	}

	// The one product sold: 2500 coins and 8 gems.
	public const string COINS_AND_GEMS_PACK = "com.brilaro.mermaid.coins2500gems8";

	// The manager that read the saved prefs; a copy made while it lives does not read them again.
	static GameManager prefsLoadedBy;

	GameState currentState = GameState.MAINMENU;
	GameState previousState = GameState.MAINMENU;
	SoundState soundState = SoundState.NONE;

	void Awake()
	{
		if (prefsLoadedBy == null)
		{
			UserPrefs.Load();
			prefsLoadedBy = this;
		}
	}

	public GameState GetCurrentGameState()
	{
		return currentState;
	}

	public GameState GetPreviousGameState()
	{
		return previousState;
	}

	public SoundState GetSoundState()
	{
		return soundState;
	}

	public void ChangeState(SoundState state)
	{
		soundState = state;
		// NONE plays nothing, so it needs no SoundManager.
		if (state != SoundState.NONE)
		{
			SingeltonBase<SoundManager>.Instance.PlaySound();
		}
	}

	public void ChangeState(GameState state)
	{
		previousState = currentState;
		currentState = state;
		SingeltonBase<SubMenuManager>.Instance.ShowSubMenu(state);
	}

	public void ChangeState(SoundState sound, GameState state)
	{
		ChangeState(sound);
		ChangeState(state);
	}

	public void AddCoins(int coins)
	{
		UserPrefs.totalCoins += coins;
		UserPrefs.Save();
	}

	public void PurchasePackage(string productId)
	{
		SingeltonBase<StoreManager>.Instance.purchase(productId);
	}

	/// <summary>
	/// The store's answer to a purchase. Only a paid, known product grants anything.
	/// </summary>
	public void PurchaseProductResult(string productId, bool paid)
	{
		if (!paid || productId != COINS_AND_GEMS_PACK)
		{
			return;
		}
		UserPrefs.totalCoins += 2500;
		UserPrefs.totalGems += 8;
		UserPrefs.Save();

		GameObject hud = GameObject.FindWithTag("Hud");
		if (hud != null && hud.GetComponent<EventHandler>() != null)
		{
			hud.GetComponent<EventHandler>().UpdateLabels();
		}
	}
}
