/*
 * Handles the in-game exit dialog. On Start it hides the HUD, sets Variables.isPaused and mutes
 * music except effects; the object named btn_Cancel also enables the SubMenuManager background.
 * BtnOnClick is shared by several buttons and picks its action from this GameObject's name: resume
 * or cancel, restart, or go home. Restart reloads the Jungle scene and calls this class's own
 * setMissionType, the same level-to-type mapping the level-complete and level-fail panels use.
 */
using UnityEngine;

public class LevelExitListener : MonoBehaviour {
	private GameObject manager;
	// Use this for initialization
	void Start () {
		manager=GameObject.Find("Manager");
		manager.GetComponent<Refrences>().ShowHud(false);
		if(this.gameObject.name.Equals("btn_Cancel"))
		{
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();

		}
		Variables.isPaused = true;
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.muteMusicExceptEffectSource();
		}
	}
	public void BtnOnClick()
	{
		// Time scale and music are restored for every button, including a name that matches none
		// of the branches below.
		Time.timeScale = 1;
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		
		// Resume and Cancel close the dialog in place: the HUD comes back on, the pause flag is
		// cleared, the LevelExit-tagged object is destroyed and the state returns to GAMEPLAY.
		if(name.Equals("btn_Resume") || name.Equals("btn_Cancel"))
		{
			manager.GetComponent<Refrences>().ShowHud(true);
			Variables.isPaused = false;
			Destroy(GameObject.FindWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
		}
		
		if(name.Equals("btn_Restart"))
		{
			// The sound-only ChangeState runs before the reload. The GAMEPLAY state change and
			// setMissionType below still execute in this same call after LoadLevel is requested.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			manager.GetComponent<PauseResume>().resumeGame();
			Variables.isPaused = false;
			Destroy(GameObject.FindWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("Jungle");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			setMissionType();
		}
		
		if(name.Equals("btn_Home"))
		{
			Variables.isPaused = false;
			Destroy(GameObject.FindWithTag("LevelExit"));
			// Home clears state before leaving: the sound state is set to NONE, Variables.Reset
			// runs, and StopEverything is called on the EventHandler of the Hud-tagged object,
			// which must exist at this point.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			Variables.Reset();
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().StopEverything();
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		}
	}
	/// <summary>
	/// Levels 0–17 map to a type, and any other value keeps the previous type. The mission count is
	/// read from row currentEpisode-1 of totalFoodPerLevel.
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
		
		
		
		Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel];
	}
}
