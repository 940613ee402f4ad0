/*
 * Handles texture choice in the menu. Start loads UserPrefs, renders the Canvas through the main
 * camera, takes the first child of "MenuPlayers" as the preview model and finds its
 * PlayerTextureHandler. Each button click plays a click sound, stores the index in
 * UserPrefs.playerID, repaints the preview and has PlayerBuyController refresh the buy panel. For
 * any index other than 3 it also marks the player-unlock button as the source in Variables.
 */
using UnityEngine;

public class PlayerChoiceHandler : MonoBehaviour
{
    private GameObject playerContainer;							//Main player container holding all textures which player will choose//
    private GameObject[] players;								//Array cantaining all player textures
    public PlayerBuyController buyController;  
    private PlayerTextureHandler textureHandler;


    void Start()
    {
        // Load must run first, because the array length and playerID read below come from
        // UserPrefs.
        UserPrefs.Load();		
        this.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        this.GetComponent<Canvas>().worldCamera = Camera.main;

        // The array is sized to match the unlock array, but only slot 0 is filled, and it serves
        // as the preview model.
        players = new GameObject[UserPrefs.playerUnlockArray.Length];

        playerContainer = GameObject.Find("MenuPlayers");
        players[0] = playerContainer.transform.GetChild(0).gameObject;
        // This replaces any Inspector-assigned buyController with the component on this same
        // object.
        buyController = this.GetComponent<PlayerBuyController>();

        textureHandler = players[0].transform.GetComponentInChildren<PlayerTextureHandler>();
        setPlayerOnScreen();
    }

    public void onBtnClick(int playerNum) //called when player chooses texture
    {

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);   //button click sound// 

        // playerID is set before setPlayerOnScreen and setBuyPanel, both of which read it.
        UserPrefs.playerID = playerNum;

        // Index 3 is the texture that PlayerBuyController prices in coins. Every other index sets
        // the unlock-button source flag.
        if (UserPrefs.playerID != 3)
        {
            setPlayerUnlockBtn();
        }
        setPlayerOnScreen();
        buyController.setBuyPanel();

    }

    public void setPlayerOnScreen()									//apply the texture of the chosen player
    {
        textureHandler.setTexture();
    }

   

    private void setPlayerUnlockBtn()
    {
        // Exactly one of the three source flags is left true.
        Variables.isPlayerUnlockBtnSource = true;
        Variables.isFreeCoinsBtnSource = false;
        Variables.isFreeModeBtnSource = false;
    }
}
