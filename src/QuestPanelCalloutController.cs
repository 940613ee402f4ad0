/*
 * Drives the challenge prompt panel. When the quest has failed, Start shows a time-over message
 * and removes the panel after five seconds. Otherwise it shows Yes/No buttons and the description
 * of the current challenge for the current area. The same component also sits on the btn_Yes and
 * btn_No objects, where Start does nothing and DialogueCallback handles the click. Either button
 * removes the panel tagged QuestPickPanel, and Yes also launches the start counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestPanelCalloutController : MonoBehaviour 
{

	private const string challengeStartCounter = "uGUIMenus/ChallengeStartCounter";


	private bool isInvoked;
	
	void Start () 
	{
		// Button instances use this script only for DialogueCallback; the panel setup below runs
		// on the panel itself, which expects both buttons under its first child.
		if (gameObject.name.Equals ("btn_No") || gameObject.name.Equals ("btn_Yes"))
		{
			return;
		}
		Transform parentObj = gameObject.transform.GetChild (0); 
		CanvasGroup noButton = parentObj.FindChild ("btn_No").gameObject.GetComponent<CanvasGroup> ();
		CanvasGroup yesButton = parentObj.FindChild ("btn_Yes").gameObject.GetComponent<CanvasGroup> ();
		
		
		
		if (!Variables.questSuccessful) 
		{
			// Resetting the flag means the next panel opens in prompt mode unless something clears
			// it again.
			Variables.questSuccessful = true;
			noButton.alpha = 0;
			noButton.interactable = false;
			noButton.blocksRaycasts = false;
			
			yesButton.alpha = 0;
			yesButton.interactable = false;
			yesButton.blocksRaycasts = false;
			
			parentObj.FindChild ("lbl_QuestHeading").gameObject.GetComponent<Text> ().text = "CHALLENGE FAILED!" ;
			parentObj.FindChild ("lbl_QuestDescription").gameObject.GetComponent<Text> ().text = "Time Over. Better luck next time" ;
			Invoke("DestroyPanel",5);
		} 
		else 
		{
			int currentArea = Variables.areaID;
			// One saved challenge index per area, in area order. For example, areaID 2 picks
			// currentChallenge3, giving CHALLENGE_DESCRIPTION[2][currentChallenge3]; there are
			// entries only for areas 0 to 10.
			int[] currentChallengeID = {UserPrefs.currentChallenge1, UserPrefs.currentChallenge2, UserPrefs.currentChallenge3, UserPrefs.currentChallenge4, UserPrefs.currentChallenge5, UserPrefs.currentChallenge6, UserPrefs.currentChallenge7, UserPrefs.currentChallenge8, UserPrefs.currentChallenge9, UserPrefs.currentChallenge10, UserPrefs.currentChallenge11};

			noButton.alpha = 1;
			noButton.interactable = true;
			noButton.blocksRaycasts = true;
			
			yesButton.alpha = 1;
			yesButton.interactable = true;
			yesButton.blocksRaycasts = true;
			
			parentObj.FindChild ("lbl_QuestHeading").gameObject.GetComponent<Text> ().text = "Start The Challenge?" ;
			Debug.Log(">>>>>>>> areaID ???? "+currentArea);
			
			GameObject.FindWithTag ("lbl_QuestDescription").GetComponent<Text> ().text = Constants.CHALLENGE_DESCRIPTION[currentArea][currentChallengeID[currentArea]];
		}
		
		
	}
	

	public void showCallout()
	{	
		Invoke ("show" ,3);
	}

	void show(){
		
		isInvoked = true;

		GameObject _objCamera = gameObject.transform.FindChild("Camera").gameObject;
		_objCamera.SetActive(true);
	}
	
	public void DialogueCallback()
	{
		if(name.Equals("btn_Yes"))
		{
			// Starting is skipped while a counter already exists, so repeated Yes clicks do not
			// spawn a second counter.
			if(GameObject.FindWithTag("ChallengeStartCounter") == null)
			{
				SingletonForScripts<ChallengeManager>.Instance.hideChallenges();
				
				Instantiate(Resources.Load(challengeStartCounter));
				SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
			}
		}
		DestroyPanel();
	}

	void DestroyPanel()
	{
		GameObject obj = GameObject.FindWithTag("QuestPickPanel");
		if(obj != null)
		{
			Destroy(obj);
			Resources.UnloadUnusedAssets();
		}
	}
}
