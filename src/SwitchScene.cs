/*
 * On start, begins the menu through MenuManager and switches SoundManager to menu sounds.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour {	
	// Use this for initialization
	void Start () {
		SingeltonBase<MenuManager>.Instance.StartMenu();		
		SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.MENUSOUND);
	}		
}
