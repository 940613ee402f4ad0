/*
 * Punches this button's scale every five seconds and shows or hides it through its CanvasGroup.
 */
using UnityEngine;

public class HintBtnScript : MonoBehaviour {

	CanvasGroup btnCG;
	// Use this for initialization
	void Start () {
		btnCG = gameObject.GetComponent<CanvasGroup>();
		StartAnimating();
	}
	void StartAnimating(){
		// Each call schedules the next, so the pulse repeats indefinitely.
		Invoke("StartAnimating",5f);
		 iTween.PunchScale(gameObject, new Vector3(1.3f, 1.3f, 1.3f),2f);
	}
	public void HidePanel(){
		btnCG.alpha = 0;
		btnCG.interactable = false;
		btnCG.blocksRaycasts = false;
	}
	public void ShowPanel(){
		btnCG.alpha = 1;
		btnCG.interactable = true;
		btnCG.blocksRaycasts = true;
	}
}
