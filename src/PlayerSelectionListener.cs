/*
 * Runs the player selection screen. Each button carries its own copy and branches on its own name.
 * Start points the canvas at the main camera, finds the labels, bar panels and lock overlays by
 * name or tag, and gets a ReferenceScript from a Referrer object, spawning one from Resources when
 * none is tagged. It then calls SetStats for the saved player, which shows or hides the unlock
 * button and lock overlay and resets the stat bars. Play goes ahead only for unlocked players, and
 * Store destroys the selection menu before switching state.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class PlayerSelectionListener : MonoBehaviour
{
    private static bool isDisable = false;

    GameObject moreGamesLabel;
    GameObject levelLabel;
    GameObject coinsLabel;
    GameObject[] lionsArray;
    PlayerSelectionCamera moveCamera;
    CanvasGroup unlockCG;
    CanvasGroup lockCG;
    GameObject healthBarPanel;
    GameObject attackBarPanel;
    GameObject wolfPrice;
    GameObject wolfName;
    GameObject wolfDesc;
    GameObject unlockBtn;
    ReferenceScript references;

    void Start()
    {
        moveCamera = Camera.main.GetComponent<PlayerSelectionCamera>();
        gameObject.GetComponent<Canvas>().worldCamera = Camera.main;

        if (gameObject.name.Equals("btn_Unlock"))
        {
            unlockCG = GetComponent<CanvasGroup>();
            // The unlock button hides at once. unlockCG is reassigned further down to the object
            // named btn_Unlock, so SetStats decides its final visibility.
            unlockCG.alpha = 0;
            unlockCG.interactable = false;
            unlockCG.blocksRaycasts = false;
        }
        

        //Add Stat Panels

        coinsLabel = GameObject.FindWithTag("lbl_CoinsSelectionMenu");
        // The coin label is filled once here, and UpdateCoins refreshes it later.
        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

        attackBarPanel = GameObject.Find("AttackBarPanel");
        healthBarPanel = GameObject.Find("HealthBarPanel");

        unlockBtn = GameObject.Find("btn_Unlock");

        wolfPrice = GameObject.FindWithTag("lbl_WolfPrice");
        wolfName = GameObject.FindWithTag("WolfName");
        wolfDesc = GameObject.FindWithTag("lbl_WolfDescription");

        // The Referrer object provides the sprites that SetStats puts on the bars, so it has to
        // exist before SetStats runs.
        if (GameObject.FindWithTag("Referrer") == null)
        {
            GameObject referenceScript = (GameObject)Instantiate(Resources.Load("Referrer"));
            references = referenceScript.GetComponent<ReferenceScript>();
        }
        else
            references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();

        // Both canvas groups must be assigned before the SetStats call below, which uses them
        // without a null check.
        unlockCG = unlockBtn.GetComponent<CanvasGroup>();
        lockCG = GameObject.FindWithTag("lock_SelectionMenu").GetComponent<CanvasGroup>();

        SetStats(UserPrefs.playerID);
    }

    public void BtnOnClick()
    {
        Debug.Log(this);

        if (name.Equals("btn_Play"))
        {
            // A locked player makes the click do nothing: no sound, no event and no menu change.
            if(UserPrefs.playerUnlockArray[UserPrefs.playerID] == false)
            {
                return;
            }

            SingeltonBase<GAManager>.Instance.LogDesignEvent ("PlayerSelection:Play");
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // The sound state is set to the click and then to NONE before the menu moves forward.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
           
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        }
        else if (name.Equals("btn_Back"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
        }
        else if (name.Equals("btn_Store"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent ("PlayerSelection:Store");
            // The selection menu is destroyed and unused assets are freed before the state changes
            // to the store.
            Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if(name.Equals("btn_Unlock"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        }
    }

    void PurchasePackage(int requiredCoins)
    {
    }

    /// <summary>
    /// The index must lie within playerUnlockArray, and Start's lookups must be done. An unlocked
    /// player makes both groups transparent and unclickable, and a locked one makes them opaque and
    /// interactive.
    /// </summary>
    public void SetStats(int index)
    {
        if (UserPrefs.playerUnlockArray[index])
        {
            //invisible
            unlockCG.alpha = 0;
            unlockCG.interactable = false;
            unlockCG.blocksRaycasts = false;

            lockCG.alpha = 0;
            lockCG.interactable = false;
            lockCG.blocksRaycasts = false;
        }
        else
        {
            //visible
            unlockCG.alpha = 1;
            unlockCG.interactable = true;
            unlockCG.blocksRaycasts = true;

            lockCG.alpha = 1;
            lockCG.interactable = true;
            lockCG.blocksRaycasts = true;
        }

        // The ten bars in each panel are found by name with suffixes 1 to 10. Each gets the
        // "disable" sprite whatever the index, and a missing child throws here.
        for (int i = 1; i <= 10; i++)
        {
            GameObject attackBar = attackBarPanel.transform.Find("WolfAttackbar_" + i.ToString()).gameObject;
            attackBar.GetComponent<Image>().sprite = references.GetSprite("disable");
        }

        for (int i = 1; i <= 10; i++)
        {
            GameObject healthBar = healthBarPanel.transform.Find("WolfHealthbar_" + i.ToString()).gameObject;
            healthBar.GetComponent<Image>().sprite = references.GetSprite("disable");
        }
    }

    void UpdateCoins()
    {
        // Reads the saved coin total again, so the label matches it after any change.
        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
    }
}
