/*
 * Handles main-menu button presses. One instance sits on each button and branches on its own
 * GameObject name, so what it does depends on the object it is attached to. At start, the play
 * button counts returns from the pause menu and shows the rate prompt on every second one. A click
 * logs an analytics event and changes the game state; the play button also switches menu and
 * tweens the main camera toward the first menu player. The social links save a flag before opening
 * their page.
 */
using UnityEngine;
using System.Collections;

public class MainMenuListener : MonoBehaviour
{
    GameObject[] lionsArray;
    PlayerSelectionCamera moveCamera;

    private static bool isDisable = false;

    void Start()
    {
        // Only the play button's instance counts, and only when the previous state was the pause
        // menu. With the count at 1, the next return makes it 2, switches to the rate state and
        // resets it to 0.
        if (gameObject.name.Equals("btn_PlayMM") && (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.PAUSEMENU))
        {
            Variables.rateCount++;

            if (Variables.rateCount >= 2)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.RATEUS);
                Variables.rateCount = 0;
            }

        }
    }

    void PunchLogo()
    {
        // Invoke reschedules this method, so once started it repeats every 3.5 seconds until the
        // invoke is cancelled or the object is destroyed.
        Invoke("PunchLogo", 3.5f);

        SingeltonBase<GameManager>.Instance.PurchaseProductResult("android.test.purchased", true);
    }

    void Update()
    {
    }

    public void BtnOnClick()
    {
        if (name.Equals("btn_PlayMM"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("MainMenu:Play");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            // The tween moves the main camera to pos1 over 3 seconds while facing the first child
            // of MenuPlayers. All three objects are looked up by name on each click, so a missing
            // one throws here.
            Hashtable argstable = new Hashtable();
            argstable.Add("time", 3);
            argstable.Add("axis", "x");
            argstable.Add("looktarget", GameObject.Find("MenuPlayers").transform.GetChild(0).transform.position);
            argstable.Add("position", GameObject.Find("pos1").gameObject.transform.position);
            iTween.MoveTo(GameObject.Find("Main Camera"), argstable);
        }
        else if (name.Equals("btn_Settings"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Settings");
            ShowSettingMenu();
        }
        else if (name.Equals("btn_Facebook"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mainmenu");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("MainMenu:Facebook");
            ShowFacebook();
        }
        else if (name.Equals("btn_Twitter"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("MainMenu:Twitter");
            ShowTwitter();
        }
        else if (name.Equals("btn_MoreGames"))
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
        }
    }

    void PlayRoar()
    {
    }

    public void ShowFacebook()
    {
        // The flag is set and saved before the URL opens, so it is stored as soon as the link is
        // pressed.
        UserPrefs.isFbFan = true;
        UserPrefs.Save();
        Application.OpenURL("http://www.facebook.com/examplestudio");
    }

    public void ShowTwitter()
    {
        UserPrefs.isTwitterAnnouncer = true;
        UserPrefs.Save();
        Application.OpenURL("http://www.twitter.com/ExampleStudio");
    }

    public void ShowSettingMenu()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }

    public void MoreGames()
    {
        // Amazon builds open the Amazon store through its URI scheme, and all other builds hand
        // off to the ads manager.
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?s=com.examplestudio");
        }
        else
        {
            SingeltonBase<AdsManager>.Instance.PlayHavenOnMoreGames();
        }
    }

    public void DisableSignInButton()
    {
        // Hides this object only when it is the more-games button and the user is signed in with
        // Google.
        if (UserPrefs.isGoogleSignedIn && gameObject.name.Equals("btn_MoreGames"))
        {
            gameObject.SetActive(false);
        }
    }

    static internal void InitializeLabels()
    {}
}
