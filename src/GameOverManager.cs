/*
 * Runs the end-of-level camera sequence. LevelComplete or LevelFail act only during GAMEPLAY: they
 * stop player control, slow time, record the outcome and switch to CAMERAROTATION. Update then
 * circles the camera around the player until rotate reaches 150 and queues setIsLevelCompletion.
 * Once that flag is set, it moves the game to the rate-us, level-complete or level-fail state.
 */
using UnityEngine;
using System;

public class GameOverManager : MonoBehaviour
{
	private GameObject player;
	/// <summary>
	/// Degrees turned so far in this sequence.
	/// </summary>
	private float rotate;
	private bool isRotateCamera;
	private Animator anim;
	private bool isCompleteRotation;
	private bool isLevelCompletion;
	private LevelState state;
	/// <summary>
	/// Degrees per second: 150 / 250 = 0.6 s of scaled time, about 1.2 real seconds at timeScale
	/// 0.5.
	/// </summary>
	private int rotationAngle = 250;
	
	enum LevelState
	{
		LEVELCOMPLETE,
		LEVELFAIL
	}
	
	void Start () {
		anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
		isRotateCamera = false;
		player = GameObject.FindWithTag("Player");
	}
	
	void Update(){
		 if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
		 {
			if(rotate < 150)
			{
				// Turned off so the follow script doesn't pull the camera back while it circles.
				GetComponent<SmoothFollow>().enabled = false;
				rotate = rotate + rotationAngle * Time.deltaTime;
				// In the killing level types the camera stays still, but rotate still counts up,
				// so the timing is unchanged.
				if(!Constants.currentLevelType.Equals(Constants.LevelType.AXEMAN_KILLING)
						&& !Constants.currentLevelType.Equals(Constants.LevelType.FISHERMAN_KILLING)
						&& !Constants.currentLevelType.Equals(Constants.LevelType.RUNNING_HUMAN_KILLING)
						&& !Constants.currentLevelType.Equals(Constants.LevelType.HUNTERMAN_KILLING))
				{
					transform.RotateAround(player.transform.position, Vector3.up, Time.deltaTime * rotationAngle);
				}
			}
			else if(!isCompleteRotation)
			{
				// Once the turn is done, the delayed call is queued only once; the flag clears
				// when that call changes the screen.
				Time.timeScale = 1.0f;
				isCompleteRotation = true;
				if(isCompleteRotation)
				{
					Time.timeScale = 0.6f;
					// Invoke uses scaled time, so 3.5 s at timeScale 0.6 is about 5.8 real
					// seconds.
					Invoke("setIsLevelCompletion", 3.5f);
				}
			}
	
			if(isLevelCompletion)
			{
				isLevelCompletion = false;
				isCompleteRotation = false;
				if(state == LevelState.LEVELCOMPLETE)
				{
					// While the game is unrated, every third completion shows rate-us in place of
					// the level-complete screen: counts 1 and 2 go to LEVELCOMPLETE, and count 3
					// goes to RATEUS and resets to 0.
					Variables.rateCount++;
					if(Variables.rateCount >= 3 && UserPrefs.isRatesUS == false)
					{
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.RATEUS);
						Variables.rateCount = 0;
					}else{
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
					}
				}
				else if(state == LevelState.LEVELFAIL)
				{
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAIL, GameManager.GameState.LEVELFAIL);
				}
			}
		}
	}
	
	public void LevelComplete(){
		// Once the state is CAMERAROTATION, later calls do nothing, so the first outcome recorded
		// stands.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
			anim.SetBool("Run", false);
			anim.SetBool("Swim", false);
			anim.SetBool("Walk", false);
			Time.timeScale = 0.5f;
			player.GetComponent<PlayerController>().enabled = false;
			player.GetComponent<PlayerIsOnLandOrWater>().enabled = false;
			if(player.transform.Find("Water Fountain Mod")) {
				player.transform.Find("Water Fountain Mod").gameObject.SetActive(false);
			}
			SingeltonBase<GameManager>.Instance.AddCoins(Constants.CHALLENGE_REWARD);
			if(UserPrefs.currentLevel == 0 || UserPrefs.currentLevel == 1)
			{
				// For levels 0 and 1, stores the player's position at height 1 and its rotation in
				// PlayerGenration.
				PlayerGenration.PlayerPosition = new Vector3(player.transform.position.x, 1, player.transform.position.z);
				PlayerGenration.PlayerRotation = player.transform.eulerAngles;
			}
			state = LevelState.LEVELCOMPLETE;
		}
	}
	
	public void LevelFail(){
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
			anim.SetBool("Death", true);
			Time.timeScale = 0.5f;
			player.GetComponent<PlayerController>().enabled = false;
			player.GetComponent<PlayerIsOnLandOrWater>().enabled = false;
			if(player.transform.Find("Water Fountain Mod")) {
				player.transform.Find("Water Fountain Mod").gameObject.SetActive(false);
			}
			state = LevelState.LEVELFAIL;
		}
	}
	
	/// <summary>
	/// Called only by name through Invoke, so renaming it breaks the sequence; it also restores
	/// normal time.
	/// </summary>
	void setIsLevelCompletion(){
		isLevelCompletion = true;
		Time.timeScale = 1;
	}
}
