using UnityEngine;
using System.Collections;

/// <summary>
/// The menu sequence of MenuScene: main menu, player selection, mode selection. Each is a prefab
/// under Resources/uGUIMenus; one is shown at a time. Moving past mode selection starts the level.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public bool isVehicleMenuPresent = true;

	const string LEVEL_SCENE = "Jungle";

	static readonly string[] menuPaths = { "uGUIMenus/MainMenu", "uGUIMenus/PlayerSelectionMenu", "uGUIMenus/ModeSelectionMenu" };
	static readonly GameManager.GameState[] menuStates = { GameManager.GameState.MAINMENU, GameManager.GameState.VEHICLESELECTIONMENU, GameManager.GameState.MODESELECTION };

	int currentMenu;
	GameObject shownMenu;

	/// <summary>
	/// Shows the menu the game state names (back from a level it may be player or mode selection),
	/// otherwise the main menu.
	/// </summary>
	public void StartMenu()
	{
		int index = System.Array.IndexOf(menuStates, SingeltonBase<GameManager>.Instance.GetCurrentGameState());
		ShowMenu(index < 0 ? 0 : index);
	}

	public void SwitchNextMenu()
	{
		MoveBy(1);
	}

	public void SkipNextMenu()
	{
		MoveBy(2);
	}

	public void SwitchPreviousMenu()
	{
		MoveBy(-1);
	}

	/// <summary>
	/// Unity runs this as a coroutine of the caller. The wait itself runs on this manager, since the
	/// caller's popup may be destroyed before it ends.
	/// </summary>
	public IEnumerator LoadScene(float delay)
	{
		Invoke("LoadLevelScene", delay);
		yield break;
	}

	void LoadLevelScene()
	{
		// A retry waits in LOADING; the level it loads is played.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LOADING)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		}
		Application.LoadLevel(LEVEL_SCENE);
	}

	void MoveBy(int step)
	{
		int target = currentMenu + step;
		if (target < 0)
		{
			return;
		}
		if (target >= menuPaths.Length)
		{
			StartLevel();
		}
		else
		{
			ShowMenu(target);
		}
	}

	void ShowMenu(int index)
	{
		if (shownMenu != null)
		{
			Destroy(shownMenu);
		}
		currentMenu = index;
		Object prefab = Resources.Load(menuPaths[index]);
		if (prefab == null)
		{
			Debug.Log("No menu prefab " + menuPaths[index]);
			shownMenu = null;
		}
		else
		{
			shownMenu = (GameObject)Instantiate(prefab);
		}
		// Any other state (e.g. a scene loaded straight from a level) becomes this menu's state; the
		// state is left alone when it already is, so the previous state stays what it was.
		GameManager manager = SingeltonBase<GameManager>.Instance;
		if (manager.GetCurrentGameState() != menuStates[index])
		{
			manager.ChangeState(menuStates[index]);
		}
	}

	void StartLevel()
	{
		if (shownMenu != null)
		{
			Destroy(shownMenu);
		}
		if (Constants.currentModeType == Constants.ModeType.CAREERMODE)
		{
			// The same mission the end-of-level listeners set for a level.
			Constants.currentLevelType = Constants.LEVEL_TYPES[UserPrefs.currentLevel];
			Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];
		}
		Variables.killCount = 0;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		Application.LoadLevel(LEVEL_SCENE);
	}
}
