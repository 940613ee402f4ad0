/*
 * On start, slides this object into place from a y of 100 over one second, whatever the current
 * game state.
 */
using UnityEngine;

public class AnimationBottom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELSELECTIONMENU)
		{
			iTween.MoveFrom(gameObject, iTween.Hash("y", 100f, "time", 1f));
		}
		else{
			iTween.MoveFrom(gameObject, iTween.Hash("y", 100f, "time", 1f));
		}

	}
}
