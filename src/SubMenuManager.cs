using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens the popup that a game state has (a prefab under Resources/uGUIMenus) and the popup
/// background. The popups close themselves; entering a state without a popup hides the background.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	static readonly Dictionary<GameManager.GameState, string> popups = new Dictionary<GameManager.GameState, string>
	{
		{ GameManager.GameState.LEVELCOMPLETE, "uGUIMenus/LevelComplete" },
		{ GameManager.GameState.LEVELFAIL, "uGUIMenus/LevelFail" },
		{ GameManager.GameState.PAUSEMENU, "uGUIMenus/LevelExit" },
		{ GameManager.GameState.RATEUS, "uGUIMenus/RateUs" },
		{ GameManager.GameState.LEVELSKIP, "uGUIMenus/LevelSkip" },
		{ GameManager.GameState.OUTOFCOINS, "uGUIMenus/OutOfCoins" },
		{ GameManager.GameState.STORE, "uGUIMenus/Store" },
		{ GameManager.GameState.LEVELSETTINGS, "uGUIMenus/Settings" },
	};

	const string BACKGROUND = "uGUIMenus/PopupBackground";

	GameObject background;

	public void ShowSubMenu(GameManager.GameState state)
	{
		string path;
		if (!popups.TryGetValue(state, out path))
		{
			if (background != null)
			{
				background.SetActive(false);
			}
			return;
		}
		Object prefab = Resources.Load(path);
		if (prefab == null)
		{
			Debug.Log("No popup prefab " + path);
			return;
		}
		Instantiate(prefab);
	}

	public void EnableBackground()
	{
		// Made once per scene: from its prefab when there is one, else a bare object.
		if (background == null)
		{
			Object prefab = Resources.Load(BACKGROUND);
			background = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject("PopupBackground");
		}
		background.SetActive(true);
	}
}
