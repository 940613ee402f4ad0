/*
 * Handles the buttons of the quest-complete popup, with one instance on each button. Start finds
 * the share image and starts a repeating punch animation on it. It also hides the social buttons
 * based on recording support: Facebook and Twitter when recording is possible, Everyplay when it
 * is not. Every click first shows challenges and maybe an ad. Then it closes the popup and returns
 * to gameplay, restarts the scene, goes home or opens Facebook.
 */
using UnityEngine;

public class QuestCompleteListener : MonoBehaviour {
		
	GameObject manager;
	GameObject Share;

	// Use this for initialization
	void Start ()
	{	
		manager = GameObject.Find("Manager");
		Share = GameObject.Find("img_Share");
		// Every button's instance calls this, so each one starts its own repeating punch loop on
		// the shared image.
		this.PunchLogo();

		if(gameObject.name.Equals("btn_Facebook") && UserPrefs.canRecord)
		{
			// Hiding uses alpha 0 and turns off interaction and raycasts, so the button stays in
			// the layout but cannot be seen or clicked.
			CanvasGroup btnFacebook = gameObject.GetComponent<CanvasGroup>();
			
			btnFacebook.alpha = 0;
			btnFacebook.interactable = false;
			btnFacebook.blocksRaycasts = false;
		}
		
		if(gameObject.name.Equals("btn_Twitter"))
		{
			if(UserPrefs.canRecord)
			{
				CanvasGroup btnTweet = gameObject.GetComponent<CanvasGroup>();
				
				btnTweet.alpha = 0;
				btnTweet.interactable = false;
				btnTweet.blocksRaycasts = false;
			}
			// The share image appears only while the Twitter gem reward has not been given.
			if(UserPrefs.gemAwardedOnTwitterShare == false)
			{
				GameObject ShareTwitter = GameObject.Find("img_Share");
				ShareTwitter.GetComponent<CanvasGroup>().alpha = 1;
			}

		}
		
		if(gameObject.name.Equals("btn_Everyplay") && !UserPrefs.canRecord)
		{
			CanvasGroup btnEveryPlay = gameObject.GetComponent<CanvasGroup>();
			
			btnEveryPlay.alpha = 0;
			btnEveryPlay.interactable = false;
			btnEveryPlay.blocksRaycasts = false;
		}
    }

    public void OnBtnClick()
    {
		SingletonForScripts<ChallengeManager>.Instance.showChallenges();
		// The six challenge values are added up, and a total above 1 shows an ad. For example,
		// 1+1+0+0+0+0 = 2 shows one, while a single 1 does not. This runs for every button before
		// the name check.
		if((UserPrefs.currentChallenge1+UserPrefs.currentChallenge2+UserPrefs.currentChallenge3+UserPrefs.currentChallenge4+UserPrefs.currentChallenge5+UserPrefs.currentChallenge6) >1)
		{SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();}
        if(name.Equals("btn_Resume") || name.Equals("btn_Cancel") || name.Equals("btn_Next"))
        {
			// The popup is destroyed before the state returns to gameplay.
			Destroy(GameObject.FindWithTag("QuestComplete"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
        }
        else if(name.Equals("btn_Restart"))
        {
			Destroy(GameObject.FindWithTag("QuestComplete"));
			Resources.UnloadUnusedAssets();
			// Loads the scene at build index 2, then sets the state to gameplay.
			Application.LoadLevel(2);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
        }
        else if(name.Equals("btn_Home"))
        {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			Destroy(GameObject.FindWithTag("QuestComplete"));
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
        }
        else if(name.Equals("btn_Facebook"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("MainMenu:Facebook");
            ShowFacebook();
        }
    }

	public void PunchLogo()
	{
		// Reschedules itself every 2.5 seconds. Each punch scales the share image by 1.5 on each
		// axis over 2 seconds, so one punch ends before the next begins.
		Invoke("PunchLogo", 2.5f);
		iTween.PunchScale(Share,new Vector3(1.5f,1.5f,1.5f), 2f);
	}

    void ShowFacebook()
    {
        // The fan flag is set before the page opens.
        UserPrefs.isFbFan = true;
        Application.OpenURL("http://www.facebook.com/examplestudio");
    }
	
	void ShowTwitter()
    {
        UserPrefs.isTwitterAnnouncer = true;
        Application.OpenURL("http://www.twitter.com/ExampleStudio");
    }
}
