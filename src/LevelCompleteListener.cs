/*
 * Drives the level-complete panel. On Start it calls ShowHud(false) on the Manager object's
 * Refrences component, may raise the first entry of the unlock table, saves UserPrefs, logs a
 * LevelComplete design event with the level number and mutes music except effects. Each button
 * handler turns music back on and resets Time.timeScale to 1; Home, Retry and Next also ask
 * AdsManager for its level-end ad before GameManager moves to a new state and a scene or scene
 * coroutine starts. Next goes through NextLevel, which advances UserPrefs.currentLevel and calls
 * setMissionType, so Constants.currentLevelType and Variables.currentMissionCount match the new
 * level before loading begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteListener : MonoBehaviour {
	/// <summary>
	/// Found by name in Start and used again by onCloseBtnClick, so Start must have run before that
	/// handler.
	/// </summary>
	private GameObject manager;
	public Button btnNext;
	void  Start ()
	{
		manager=GameObject.Find("Manager");
		manager.GetComponent<Refrences>().ShowHud(false);

		// Raises the unlock count only when the finished level is the highest unlocked one and not
		// level 17. For example, currentLevel 4 with an entry of 5 makes it 6, while replaying
		// level 2 leaves it at 5. Only index 0 of unlockLevelsArrays is read and written here.
		if(UserPrefs.unlockLevelsArrays[0]==(UserPrefs.currentLevel + 1)&& UserPrefs.currentLevel < 17)
		{
			UserPrefs.unlockLevelsArrays[0]=UserPrefs.unlockLevelsArrays[0]+1;
		}
		UserPrefs.Save();
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete"+UserPrefs.currentLevel);
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.muteMusicExceptEffectSource();
		}
	}
	
	public void onHomeBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		Time.timeScale = 1;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();

		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
	}

	public void onRetryBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		
		Time.timeScale = 1;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		
		Resources.UnloadUnusedAssets();
		// Recomputes the type and mission count for the unchanged currentLevel, so the retried
		// level starts with its full target.
		setMissionType();
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
		// Runs LoadScene as a coroutine on this component with 1.0f, where NextLevel passes 0f.
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1.0f));
	}

	public void onNextBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		Time.timeScale = 1;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		// Spawns the Loading prefab from Resources and disables the scene's Radar before NextLevel
		// changes state.
		Instantiate(Resources.Load("uGUIMenus/Loading"));
		FindObjectOfType<Radar>().enabled = false;
		NextLevel();
	}

	public void onCloseBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		manager.GetComponent<PauseResume>().resumeGame();
		Time.timeScale = 1;
		Resources.UnloadUnusedAssets();
		
	}

	void NextLevel()
	{
		// Level 17 is the last level (0–17), and finishing it leaves for MenuScene. The state is
		// MODESELECTION while currentEpisode is below the table length, and MAINMENU otherwise;
		// with 3 entries, episode 3 goes to MAINMENU.
		if((UserPrefs.currentLevel+1)>=18)
		{
			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MODESELECTION);
				Application.LoadLevel("MenuScene");
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
			}
		}
		else
		{
			// In this branch currentLevel is at most 16, so it advances by one. For example, 16
			// becomes 17, which setMissionType maps to COW_KILLING.
			if(UserPrefs.currentLevel<17)
				UserPrefs.currentLevel++;
			setMissionType();
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0f));
		}
	}

	/// <summary>
	/// Advances currentLevel, capped at 17. It then opens vehicle selection in MenuScene when
	/// MenuManager reports a vehicle menu, and loads gameplay directly otherwise.
	/// </summary>
	void LevelOfNextEp()
	{
		if(UserPrefs.currentLevel<17)
		{
			UserPrefs.currentLevel++;
		}
		
		if(SingeltonBase<MenuManager>.Instance.isVehicleMenuPresent)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0f));
		}
	}

	/// <summary>
	/// Once currentLevel reaches 18 and a later episode exists, it marks
	/// episodeUnlockArray[currentEpisode] (the next episode, since currentEpisode counts from 1),
	/// sets the current episode's count to 6 and the next one's to 1, and saves. From episode 1
	/// this sets entries [0]=6 and [1]=1.
	/// </summary>
	void UnlockNextEpisode()
	{
		if(UserPrefs.currentLevel>=18)
		{
			Debug.Log("Next Episode Unlocked");
			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				
				UserPrefs.unlockLevelsArrays[(UserPrefs.currentEpisode)-1] = 6;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode] = 1;
				UserPrefs.Save();
			}
		}
		
	}

	/// <summary>
	/// Maps currentLevel 0–17 to a Constants.LevelType, and several levels share a type (3 and 9
	/// are both DEER_KILLING). Any other value leaves currentLevelType unchanged.
	/// </summary>
	void setMissionType()
	{
		if(UserPrefs.currentLevel==0)
		{
			Constants.currentLevelType = Constants.LevelType.AXEMAN_KILLING;
		}
		else if(UserPrefs.currentLevel==1)
		{
			Constants.currentLevelType=Constants.LevelType.RUNNING_HUMAN_KILLING;
		}
		else if(UserPrefs.currentLevel==2)
		{
			Constants.currentLevelType=Constants.LevelType.WOLF_KILLING;
		}
		else if(UserPrefs.currentLevel==3)
		{
			Constants.currentLevelType=Constants.LevelType.DEER_KILLING;
		}
		else if(UserPrefs.currentLevel==4)
		{
			Constants.currentLevelType=Constants.LevelType.HUNTERMAN_KILLING;
		}
		else if(UserPrefs.currentLevel==5)
		{
			Constants.currentLevelType=Constants.LevelType.FISHERMAN_KILLING;
		}
		else if(UserPrefs.currentLevel==6)
		{
			Constants.currentLevelType=Constants.LevelType.LION_KILLING;
		}
		else if(UserPrefs.currentLevel==7)
		{
			Constants.currentLevelType=Constants.LevelType.CROCODILE_KILLING;
		}
		else if(UserPrefs.currentLevel==8)
		{
			Constants.currentLevelType=Constants.LevelType.BEAR_KILLING;
		}
		else if(UserPrefs.currentLevel==9)
		{
			Constants.currentLevelType=Constants.LevelType.DEER_KILLING;
		}
		else if(UserPrefs.currentLevel==10)
		{
			Constants.currentLevelType=Constants.LevelType.HUNTERMAN_KILLING;
		}
		else if(UserPrefs.currentLevel==11)
		{
			Constants.currentLevelType=Constants.LevelType.BUFFALO_KILLING;
		}
		else if(UserPrefs.currentLevel==12)
		{
			Constants.currentLevelType=Constants.LevelType.WOLF_KILLING;
		}
		else if(UserPrefs.currentLevel==13)
		{
			Constants.currentLevelType=Constants.LevelType.GOAT_KILLING;
		}
		else if(UserPrefs.currentLevel==14)
		{
			Constants.currentLevelType=Constants.LevelType.BEAR_KILLING;
		}
		else if(UserPrefs.currentLevel==15)
		{
			Constants.currentLevelType=Constants.LevelType.CROCODILE_KILLING;
		}
		else if(UserPrefs.currentLevel==16)
		{
			Constants.currentLevelType=Constants.LevelType.RUNNING_HUMAN_KILLING;
		}
		else if(UserPrefs.currentLevel==17)
		{
			Constants.currentLevelType=Constants.LevelType.COW_KILLING;
		}

		
		
		// currentEpisode counts from 1, so episode 1, level 3 reads totalFoodPerLevel[0,3].
		Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel];
	}
}
