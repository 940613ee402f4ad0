/*
 * Tracks whether the player's CharacterController is touching objects tagged "Land", "Water" or
 * "Water1" during gameplay, and switches movement mode by sending RunActive, WalkActive or
 * SwimActive to this object. Update plays the swim sound every frame while swimSound is set. It
 * also eases the controller center toward one fixed offset while swimming, while Water1's collider
 * is enabled, or after Water1 has been hit with the joystick pushed forward. Touching Water also
 * resets TriggeredLand and timer on the CrocodileJumpOnBeach found at Start.
 */
using UnityEngine;

public class PlayerIsOnLandOrWater : MonoBehaviour
{
    [HideInInspector]
    public bool swimSound;
    public bool OnWater;            //check player is on land or water
    private bool justOnce, justOnce2;
    private bool GoDown;
    private float timer;
    private float timerForLand;
    private Player PlayerObj;
    private CharacterController PlayerController;
    private CrocodileJumpOnBeach BeachObject;
    [HideInInspector]
    public GameObject watereffect;
    private EasyMobileJoystick JoysStick;
    [HideInInspector]
    public bool isRun;
    [HideInInspector]
    public bool boatHit;
    private MeshCollider Water1;
    public Transform RunningManPOsitionAfterAttack;
    private bool OneTimeOnly;
    void Awake()
    {
    }
    void Start()
    {
        // Both countdowns start at 3 and are later reset to 2.
        timerForLand = timer = 3;
        PlayerObj = GetComponent<Player>();
        PlayerController = GetComponent<CharacterController>();
        BeachObject = FindObjectOfType<CrocodileJumpOnBeach>();
        // A child named "Water Fountain Mod" must exist, or Find returns null and reading
        // gameObject throws.
        watereffect = transform.Find("Water Fountain Mod").gameObject;
        JoysStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
        watereffect.SetActive(false);
        Water1 = GameObject.FindGameObjectWithTag("Water1").GetComponent<MeshCollider>();
    }
    void Update()
    {
        if (swimSound)
        {
            SingeltonBase<SoundManager>.Instance.playSwimSound();
        }
        if (!OnWater)
        {
            // On land with the joystick pushed past ±0.2 vertically, timerForLand counts down and
            // wraps to 2 each time it passes zero: first after 3 seconds of input, then every 2
            // seconds.
            if (PlayerObj.joystick.position.y > 0.2f || PlayerObj.joystick.position.y < -0.2f)
            {
                timerForLand -= Time.deltaTime;
                if (timerForLand < 0)
                {
                    timerForLand = 2;
                }
            }
        }
 
        if (GoDown && PlayerObj.joystick.position.y > 0.2f)
        {
                // A lerp factor of deltaTime*8 is about 0.13 at 60 fps, so each frame closes
                // roughly 13% of the remaining gap to the offset.
                PlayerController.center = Vector3.Lerp(PlayerController.center, new Vector3(0, 0.5f, -1.46f), Time.deltaTime * 8);
        }
        // While Water1's collider is enabled, GoDown is cleared every frame. Only after the first
        // Water1 contact disables that collider can GoDown stay true.
        if (Water1.enabled)
        {
            GoDown = false;
            PlayerController.center = Vector3.Lerp(PlayerController.center, new Vector3(0, 0.5f, -1.46f), Time.deltaTime * 8);
        }
        if (OnWater)
        {
            PlayerController.center = Vector3.Lerp(PlayerController.center, new Vector3(0, 0.5f, -1.46f), Time.deltaTime * 8);
        }
        if (!GoDown)
        {
            timer = 2;
        }
    }
    void OnControllerColliderHit(ControllerColliderHit collide)        //check player is on water or land
    {
        // Contacts outside the GAMEPLAY state are ignored.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
                   
            if (collide.gameObject.CompareTag("Land"))
            {
                // On levels 0 to 5 the center snaps once to the same offset the Update lerps use.
                // OneTimeOnly guards the snap, and touching Water also sets it, so after any water
                // contact the snap no longer happens.
                if(UserPrefs.currentLevel == 0 ||UserPrefs.currentLevel == 1 || UserPrefs.currentLevel == 2 || UserPrefs.currentLevel == 3 || UserPrefs.currentLevel == 4 || UserPrefs.currentLevel == 5)
                {
                    if (!OneTimeOnly)
                    {
                        OneTimeOnly = true;
                        PlayerController.center = new Vector3(0, 0.5f, -1.46f);
                    }
                    
                }
                OnWater = false;
                justOnce = false;
                // isRun picks which movement message is sent. SendMessage calls the matching
                // method on every component of this GameObject.
                if (isRun) {
                    SendMessage("RunActive");

                }
                else
                    SendMessage("WalkActive");
                watereffect.SetActive(false);
                swimSound = false;

            }
            if (collide.gameObject.CompareTag("Water"))
            {

                swimSound = true;
                // Marking OneTimeOnly here keeps a later Land contact from snapping the center.
                OneTimeOnly = true;
                OnWater = true;
                GoDown = false;
                SendMessage("SwimActive");
                BeachObject.TriggeredLand = false;
                BeachObject.timer = 3;
                // justOnce is only set here; contact with Land or Water1 clears it.
                if (!justOnce)
                {
                    justOnce = true;
                }
            }
            if (collide.gameObject.CompareTag("Water1"))
            {
                // GoDown makes the Water1 response run once. Disabling Water1 stops further
                // contacts with it and lets GoDown persist through Update.
                if (!GoDown)
                {
                    GoDown = true;
                    justOnce = false;
                    Water1.enabled = false;
                    SingeltonBase<SoundManager>.Instance.playSwimSound();
                }
            }
        }

    }
    void BoatHitFalse()
    {
        boatHit = false;
    }

}
