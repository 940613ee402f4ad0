using UnityEngine;

/// <summary>
/// On the Manager object. pauseGame, the HUD's pause button, stops time and opens the pause dialog
/// through the PAUSEMENU state; resumeGame undoes it.
/// </summary>
public class PauseResume : MonoBehaviour
{
	public void pauseGame()
	{
		// Only a level in play pauses, so a second press or an end-of-level menu opens no dialog.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{
			Time.timeScale = 0;
			Variables.isPaused = true;
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
		}
	}

	/// <summary>
	/// Time runs again; a paused level goes back to GAMEPLAY, other states (level end menus) stay.
	/// </summary>
	public void resumeGame()
	{
		Time.timeScale = 1;
		Variables.isPaused = false;
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.PAUSEMENU)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		}
	}
}
