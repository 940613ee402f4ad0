using UnityEngine;

public class PunchAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shakes the y scale by up to 5 for one second, then settles back.
		iTween.ShakeScale(gameObject,iTween.Hash("y",-5f,"time",1));
	}
	
}
