using UnityEngine;

public class MenuSoundController : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Cleared in Awake, before any Start, so the menu has no run clip.
		SingeltonBase<SoundManager>.Instance.runSoundSource.clip = null;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
