/*
 * Drives the level-failed panel. Start hides the HUD, logs a LevelFailed design event with the
 * level number and mutes music except effects. Home and Retry destroy the LevelFail-tagged panel
 * and then leave for the menu or reload the level, while Close only destroys the panel. Skip
 * resumes the game and calls ShowSkipMenu, which moves on for free when the next level fits within
 * the episode's unlock count and otherwise routes to a skip state or an out-of-coins state.
 * NextLevel and LevelOfNextEp advance UserPrefs.currentLevel, and NextLevel moves to the next
 * episode when currentLevel+1 exceeds 18.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailListener : MonoBehaviour {
	private GameObject manager;
	void  Start ()
	{
		manager=GameObject.Find("Manager");
		manager.GetComponent<Refrences>().ShowHud(false);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelFailed"+UserPrefs.currentLevel);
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
		Destroy(GameObject.FindWithTag("LevelFail"));
		Resources.UnloadUnusedAssets();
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
		Destroy(GameObject.FindWithTag("LevelFail"));
		// Unlike Home, Retry also destroys the Hud-tagged object before the level is reloaded.
		Destroy(GameObject.FindWithTag("Hud"));
		
		Resources.UnloadUnusedAssets();
		// The same level is replayed, so its type and mission count are recomputed from the
		// unchanged currentLevel.
		setMissionType();
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1.0f));
	}
	
	public void onSkipBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		// Resumes through the Manager's PauseResume component before deciding where Skip leads.
		manager.GetComponent<PauseResume>().resumeGame();
		Time.timeScale = 1;
		
		ShowSkipMenu();
	}
	
	public void onCloseBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		Time.timeScale = 1;
		Destroy(GameObject.FindWithTag("LevelFail"));
		Resources.UnloadUnusedAssets();
		
	}
	
	void ShowSkipMenu()
	{
		// Past level 18, a next episode that exists but is still locked is offered as LEVELSKIP.
		// Otherwise the player goes to the main menu.
		if(UserPrefs.currentLevel+1>18)
		{
			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length && !UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode])
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
			}
		}
		else
		{
			// The skip is free when the next level number fits the episode's unlock count. With
			// currentLevel 3, an entry of 4 gives 4 <= 4 and NextLevel runs, while an entry of 3
			// falls through to the coin check.
			if(UserPrefs.currentLevel+1<=UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1])
			{
				NextLevel();
			}
			else
			{
				Destroy(GameObject.FindGameObjectWithTag("LevelFail"));
				Resources.UnloadUnusedAssets();
				// 50 coins is the threshold between the LEVELSKIP and OUTOFCOINS states, and no
				// coins are deducted in this method.
				if(UserPrefs.totalCoins>=50)
				{
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
				}
				else
				{
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.OUTOFCOINS);
				}
			}
		}
	}
	
	void NextLevel()
	{
		// Moving to the next episode marks it unlocked, advances currentEpisode, resets
		// currentLevel to 0 and saves, all before LevelOfNextEp runs.
		if(UserPrefs.currentLevel+1>18)
		{
			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.currentEpisode++;
				UserPrefs.currentLevel=0;
				UserPrefs.Save();
				LevelOfNextEp();
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
			}
		}
		else
		{
			// Advances by one, then sets the type and mission count for the new level before the
			// GAMEPLAY load starts.
			UserPrefs.currentLevel++;
			setMissionType();
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0f));
		}
	}
	
	void LevelOfNextEp()
	{
		// Increments with no cap, so after NextLevel resets to 0 the level that loads is 1.
		UserPrefs.currentLevel++;
		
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
	/// With currentLevel at 18 or more and a later episode present, it unlocks that episode, sets
	/// the current episode's count to 6 and the next one's to 1, then saves.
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
	/// Levels 0–17 map to a type, and other values keep the previous type.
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
		
		
		
		// The row is currentEpisode-1 because episodes count from 1; episode 2, level 0 reads
		// [1,0].
		Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel];
	}
}
