using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The menu scene ("MenuScene", build index 1, where the game starts) and every uGUIMenus/* prefab:
/// the three menus MenuManager shows, the popups SubMenuManager opens per game state, and those the
/// scripts load themselves. Only what the scripts look up: names, tags, components, field links.
/// </summary>
public static class MenuScene
{
    public static void Register()
    {
        EngineHost.RegisterScene("MenuScene", 1, Scene);
        // MenuManager's menus.
        EngineHost.RegisterPrefab("uGUIMenus/MainMenu", MainMenu);
        EngineHost.RegisterPrefab("uGUIMenus/PlayerSelectionMenu", PlayerSelectionMenu);
        EngineHost.RegisterPrefab("uGUIMenus/ModeSelectionMenu", ModeSelectionMenu);
        // SubMenuManager's popups: the listeners sit on the root (onXBtnClick) or on each button (BtnOnClick by name).
        EngineHost.RegisterPrefab("uGUIMenus/LevelComplete", () => Popup("LevelComplete", typeof(LevelCompleteListener), null, "btn_Home", "btn_Retry", "btn_Next", "btn_Close"));
        EngineHost.RegisterPrefab("uGUIMenus/LevelFail", () => Popup("LevelFail", typeof(LevelFailListener), null, "btn_Home", "btn_Retry", "btn_Skip", "btn_Close"));
        EngineHost.RegisterPrefab("uGUIMenus/LevelExit", () => Popup("LevelExit", null, typeof(LevelExitListener), "btn_Resume", "btn_Restart", "btn_Home", "btn_Cancel"));
        foreach (string plain in new[] { "RateUs", "LevelSkip", "OutOfCoins", "Store", "Settings", "PopupBackground" })
            EngineHost.RegisterPrefab("uGUIMenus/" + plain, () => Popup(plain, null, null));
        // Loaded by the scripts themselves.
        EngineHost.RegisterPrefab("uGUIMenus/Loading", () => Popup("Loading", typeof(LoadingScreen), null));
        EngineHost.RegisterPrefab("uGUIMenus/LevelTargetHud", LevelTargetHud);
        EngineHost.RegisterPrefab("uGUIMenus/VideoAdConfirmation", () => Popup("VideoAdConfirmation", typeof(VideoAdConfirmationController), null, "btn_Yes", "btn_No"));
        EngineHost.RegisterPrefab("uGUIMenus/DecorateHomePopup", DecorateHomePopup);
        EngineHost.RegisterPrefab("uGUIMenus/ChallengeStartCounter", ChallengeStartCounter);
        EngineHost.RegisterPrefab("uGUIMenus/SpellMenu", SpellMenu);
        // No script in src opens these two: the Jungle holds a copy of each, shown by PanelOpener.
        EngineHost.RegisterPrefab("uGUIMenus/QuestPickPanel", QuestPickPanel);
        EngineHost.RegisterPrefab("uGUIMenus/QuestComplete", QuestComplete);
    }

    static void Scene()
    {
        // The game manager first: its Awake reads the saved prefs before any Start (SoundManager's mutes by them).
        if (UnityEngine.Object.FindObjectOfType<GameManager>() == null) Obj("GameManager", null, null, typeof(GameManager));
        // The sound manager (menu music first), unless one came along from an earlier scene.
        if (UnityEngine.Object.FindObjectOfType<SoundManager>() == null) JungleScene.SoundManagerObject(true);
        Obj("TapStreamManager", null, null, typeof(TapStreamManager));
        Obj("MenuSoundController", null, null, typeof(MenuSoundController));
        GameObject start = At("Position01", new Vector3(0, 3, -10));
        At("pos1", new Vector3(6, 2, -4));
        GameObject camera = At("Main Camera", start.transform.position, null, "MainCamera", typeof(Camera), typeof(PlayerSelectionCamera));
        camera.transform.LookAt(Vector3.zero);
        // The preview model MainMenuListener looks at (first child) and PlayerChoiceHandler re-skins.
        SkinModel(Obj("MenuPlayer", At("MenuPlayers", new Vector3(6, 0, 0))));
        // The main menu's model, re-skinned when the selection menu is left.
        SkinModel(At("MainMenuPlayer", Vector3.zero));
        TempImages();
        // Started last: its Start opens the main menu and plays the menu music.
        Obj("SwitchScene", null, null, typeof(SwitchScene));
    }

    /// <summary>
    /// tempScript's four images: img1 cut 250x200 from its texture, img4 whole, img2 resized to its
    /// sprite's texture and img3 to 250x200 (both then cut from img1's texture).
    /// </summary>
    static void TempImages()
    {
        GameObject holder = Obj("TempImages");
        Texture2D one = new Texture2D("img1", 300, 250), two = new Texture2D("img2", 10, 10), three = new Texture2D("img3", 10, 10), four = new Texture2D("img4", 128, 64);
        for (int i = 1; i <= 4; i++)
        {
            Image image = Img("img" + i, holder);
            tempScript temp = image.gameObject.AddComponent<tempScript>();
            temp.img1 = one; temp.img2 = two; temp.img3 = three; temp.img4 = four;
        }
        holder.transform.Find("img2").GetComponent<Image>().sprite = new Sprite("placeholder") { texture = new Texture2D("placeholder", 200, 150) };
    }

    /// <summary>The model under parent: a two-slot renderer with the four skins' head and body materials.</summary>
    static void SkinModel(GameObject parent)
    {
        GameObject body = Obj("SnakeBody", parent);
        body.AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material("head"), new Material("body") };
        PlayerTextureHandler skins = body.AddComponent<PlayerTextureHandler>();
        skins.head_material = new Material[4];
        skins.body_material = new Material[4];
        for (int i = 0; i < 4; i++)
        {
            skins.head_material[i] = new Material("skin" + i + "_head");
            skins.body_material[i] = new Material("skin" + i + "_body");
        }
    }

    /// <summary>A popup root (Canvas, tag = name) with a root script, and buttons that each carry buttonScript.</summary>
    static GameObject Popup(string name, Type rootScript, Type buttonScript, params string[] buttons)
    {
        GameObject root = Obj(name, null, name, typeof(Canvas));
        if (rootScript != null) root.AddComponent(rootScript);
        foreach (string button in buttons)
        {
            if (buttonScript != null) Button(button, root, buttonScript);
            else Button(button, root);
        }
        if (rootScript == typeof(LevelCompleteListener))
            root.GetComponent<LevelCompleteListener>().btnNext = root.transform.Find("btn_Next").GetComponent<UnityEngine.UI.Button>();
        return root;
    }

    static GameObject MainMenu()
    {
        GameObject root = Obj("MainMenu", null, "MainMenu", typeof(Canvas));
        foreach (string name in new[] { "btn_PlayMM", "btn_Settings", "btn_Facebook", "btn_Twitter", "btn_MoreGames" })
            Button(name, root, typeof(MainMenuListener));
        return root;
    }

    /// <summary>
    /// Skin selection. Root: PlayerChoiceHandler (onBtnClick(skin)) and PlayerBuyController. The buy panel
    /// is the "BuyPopup" (BuyPopUpController, onBtnClick(btn_Yes)). Buttons carry SelectionMenuButtonHandler
    /// (onBtnClick(sender)) and/or PlayerSelectionListener (BtnOnClick; it needs a Canvas on its object).
    /// </summary>
    static GameObject PlayerSelectionMenu()
    {
        GameObject root = Obj("PlayerSelectionMenu", null, "PlayerSelectionMenu", typeof(Canvas), typeof(PlayerChoiceHandler));
        PlayerBuyController buy = root.AddComponent<PlayerBuyController>();
        GameObject skins = Obj("Skins", root);
        buy.playerButtons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            buy.playerButtons[i] = Button("btn_Skin" + i, skins);
            Img("img_BuyBadge" + i, buy.playerButtons[i]);
        }
        GameObject popup = Obj("BuyPopup", root, "BuyPopup");
        buy.buyPanel = popup;
        buy.playerUnlockText = Label("lbl_UnlockText", popup);
        buy.coinsSprite = Img("img_Coins", popup);
        BuyPopUpController popupController = popup.AddComponent<BuyPopUpController>();
        popupController.buyText = Label("lbl_BuyText", popup);
        popupController.coinsSprite = Img("img_BuyCoins", popup);
        Button("btn_Yes", popup);
        buy.playerPrice = Label("lbl_Price", root);
        buy.totalCoins = Label("lbl_TotalCoins", root);

        Button("btn_Back", root, typeof(Canvas), typeof(SelectionMenuButtonHandler), typeof(PlayerSelectionListener));
        Button("btn_Play", root, typeof(Canvas), typeof(SelectionMenuButtonHandler), typeof(PlayerSelectionListener));
        Button("btn_Store", root, typeof(Canvas), typeof(PlayerSelectionListener));
        Button("btn_Unlock", root, typeof(Canvas), typeof(CanvasGroup), typeof(PlayerSelectionListener));
        Button("btn_Restore", root, typeof(SelectionMenuButtonHandler));
        Button("btn_FreeCoins", root, typeof(SelectionMenuButtonHandler));

        Obj("lbl_Coins", root, "lbl_CoinsSelectionMenu", typeof(Text));
        Obj("lbl_WolfPrice", root, "lbl_WolfPrice", typeof(Text));
        Obj("lbl_WolfName", root, "WolfName", typeof(Text));
        Obj("lbl_WolfDescription", root, "lbl_WolfDescription", typeof(Text));
        Obj("img_Lock", root, "lock_SelectionMenu", typeof(CanvasGroup), typeof(Image));
        GameObject attack = Obj("AttackBarPanel", root);
        GameObject health = Obj("HealthBarPanel", root);
        for (int i = 1; i <= 10; i++)
        {
            Img("WolfAttackbar_" + i, attack);
            Img("WolfHealthbar_" + i, health);
        }
        return root;
    }

    /// <summary>Mode selection: each button carries ModeSelection, linked to the free-mode lock image.</summary>
    static GameObject ModeSelectionMenu()
    {
        GameObject root = Obj("ModeSelectionMenu", null, "ModeSelectionMenu", typeof(Canvas));
        Image lockImage = Img("img_FreeModeLock", root);
        foreach (string name in new[] { "btn_FreeMode", "btn_CareerMode", "btn_Back" })
            Button(name, root, typeof(ModeSelection)).GetComponent<ModeSelection>().freemode_lock_image = lockImage;
        return root;
    }

    static GameObject LevelTargetHud()
    {
        GameObject root = Obj("LevelTargetHud", null, "LevelTargetHud", typeof(Canvas));
        root.AddComponent<LevelTargetHud>().TargetText = Label("lbl_Target", root);
        Button("btn_Continue", root);
        return root;
    }

    /// <summary>The "decoration unlocked" popup: setModelTexture shows the model and removes the popup after 5 s.</summary>
    static GameObject DecorateHomePopup()
    {
        GameObject root = Obj("DecorateHomePopup", null, "DecorateHomePopup", typeof(Canvas), typeof(setModelTexture));
        Obj("Model", root, null, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = new Material("decoration");
        Label("lbl_Message", root, "Home decorated!");
        return root;
    }

    /// <summary>Four counter items, each with an Animator and a CanvasGroup; the first shown.</summary>
    static GameObject ChallengeStartCounter()
    {
        GameObject root = Obj("ChallengeStartCounter", null, "ChallengeStartCounter", typeof(Canvas), typeof(ChallengeStartCounterScript));
        string[] items = { "3", "2", "1", "Go" };
        for (int i = 0; i < 4; i++)
            Obj("img_" + items[i], root, null, typeof(Animator), typeof(CanvasGroup), typeof(Image)).GetComponent<CanvasGroup>().alpha = i == 0 ? 1 : 0;
        return root;
    }

    /// <summary>Challenge callout: child 0 holds the Yes/No buttons and the labels; "Camera" is shown by showCallout.</summary>
    static GameObject QuestPickPanel()
    {
        GameObject root = Obj("QuestPickPanel", null, "QuestPickPanel", typeof(Canvas), typeof(QuestPanelCalloutController));
        GameObject panel = Obj("Panel", root);
        Button("btn_No", panel, typeof(CanvasGroup), typeof(QuestPanelCalloutController));
        Button("btn_Yes", panel, typeof(CanvasGroup), typeof(QuestPanelCalloutController));
        Label("lbl_QuestHeading", panel);
        Obj("lbl_QuestDescription", panel, "lbl_QuestDescription", typeof(Text));
        Obj("Camera", root, null, typeof(Camera)).SetActive(false);
        return root;
    }

    static GameObject QuestComplete()
    {
        GameObject root = Obj("QuestComplete", null, "QuestComplete", typeof(Canvas));
        Obj("img_Share", root, null, typeof(CanvasGroup), typeof(Image)).GetComponent<CanvasGroup>().alpha = 0;
        foreach (string name in new[] { "btn_Resume", "btn_Cancel", "btn_Next", "btn_Restart", "btn_Home", "btn_Facebook", "btn_Twitter", "btn_Everyplay" })
            Button(name, root, typeof(CanvasGroup), typeof(QuestCompleteListener));
        return root;
    }

    /// <summary>
    /// Inactive copies of the two panels no script opens, for the Jungle, and the "Panels" object
    /// (PanelOpener) that shows them: `click Panels Show QuestPickPanel|QuestComplete`.
    /// </summary>
    public static void HeldPanels()
    {
        PanelOpener opener = Obj("Panels").AddComponent<PanelOpener>();
        opener.panels = new[] { QuestPickPanel(), QuestComplete() };
        foreach (GameObject panel in opener.panels) panel.SetActive(false);
    }

    static GameObject SpellMenu()
    {
        GameObject root = Obj("SpellMenu", null, "SpellMenu", typeof(Canvas));
        SpellMenuController spell = root.AddComponent<SpellMenuController>();
        spell.spellName = Label("lbl_SpellName", root);
        spell.spellCurrencyCost = Label("lbl_SpellCost", root, "1 gem + 250 coins");
        Button("btn_Buy", root);
        Button("btn_Cancel", root);
        return root;
    }
}

/// <summary>The host's stand-in for the missing openers: shows a held panel (once; each closes itself).</summary>
public class PanelOpener : MonoBehaviour
{
    public GameObject[] panels;

    void Show(GameObject panel)
    {
        if (panel != null && Array.IndexOf(panels, panel) >= 0) panel.SetActive(true);
    }
}
