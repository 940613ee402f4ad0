/*
 * Filename: Player.cs
 * Script to control player with all it's input, states, and behaviours.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one player character from the joystick. InitializeJoystick and InitializeComponents must
/// run before any other method, because Start sets no references and every method below uses them.
/// </summary>
public class Player : MonoBehaviour
{
    public EasyMobileJoystick joystick;                     // Joystick for the player controller
    protected EventHandler eventHandler;

    // Components of the player gameobject
    protected CharacterController controller;                   // player's controller
    protected GameObject playerObject;                          // player's gameobject reference, not in use
    protected Transform playerTransform;                        // player's transform
    protected Rigidbody playerRigidbody;                        // player's rigidbody component
    protected PlayerAnimation playerAnimation;                  // player's animation component reference
    protected PlayerHealth playerHealth;                        // player's health component reference
    protected PlayerPower playerPower;                          // player's power component reference

    private float swimSpeed;                     // parameters passed to player
    private Vector3 moveDirection;               // moving the player according to key pressed
    private Vector3 restrictedRotationY;         // modifying the rotation of the player according to the ground
    private Vector3 eulerAngles;                 // modifying the rotation of the player according to the ground

    private bool isVerticalSwim;                 // only need in current solution of swimming

    // Variables for player power and bidd and spell release related stuff
    private GameObject spellPower = null;
    private bool isSpellCast = false;

   // Variables for player movement and costumization and different states
    public bool EnableJoystick;

    public bool goUp;
    private PlayerController control;
    // Emptybody refers when player is controling contrinuously so that it goes down and tree a ghatt 180
    protected Transform emptybody;
    private Transform originalEmptyBodyTransfrom;
    protected bool isEmptyBodyRotated = false;
    //if player is walking
    public bool isWalking;
    public bool isRunning;
    public bool isSwimming;

    float turnSpeed = 45f;                   // Player rotation and orientation speed
    PlayerIsOnLandOrWater PLayerLandWaterObj;
    /// <summary>
    /// Applied twice per frame, once as a per-second pull and again in Move. At 60 fps that is
    /// 20000/60/60, about 5.6 units down per frame while moving, which keeps the body pressed onto
    /// land or water.
    /// </summary>
    float Gravity = 20000;                   // player gravity to keep it onto land/water
    float x, y;
    SmoothFollow follow;                     // Controling of camera rotation or movement speed
    //*******************************************************************************************
    //     INITIALIZATION
    //*******************************************************************************************
    public void InitializeJoystick()
    {
        x = y = 0;
        // Needs an object tagged Joystick that carries EasyMobileJoystick. If none exists,
        // FindWithTag returns null and GetComponent throws.
        joystick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
    }
    
    void Start()
    {
    }

    private void update()
    {
        while (isSwimming)
        {
            SoundManager.Instance.playSwimSound();
        }
        
        
    }

    // This is used to initialize some components reference which needs to be attached to player gameobject, like animation , rigidbody, etc.
    public void InitializeComponents()
    {
        follow = Camera.main.GetComponent<SmoothFollow>();
        PLayerLandWaterObj = this.GetComponent<PlayerIsOnLandOrWater>();
        // Found scene-wide. NavigatePlayer reads its isAttack every moving frame, so a
        // PlayerController must exist.
        control = FindObjectOfType<PlayerController>();
        playerObject = this.gameObject;
        playerTransform = this.transform;
        playerRigidbody = this.GetComponent<Rigidbody>();
        playerAnimation = new PlayerAnimation(this.GetComponent<Animator>());
        playerPower = new PlayerPower();
        playerHealth = new PlayerHealth(20);
        // Must be a direct child named EmptyBody. WalkActive and SwimActive rotate it.
        emptybody = transform.FindChild("EmptyBody");
        originalEmptyBodyTransfrom = emptybody;
        controller = this.GetComponent<CharacterController>();
        // make the dead state of player as false
        Variables.isDead = false;
    }

    // Method to make the class modular, The class can initialize the values from different objects.
    public void IntializeParamters(float speed)
    {
        swimSpeed = speed;
        turnSpeed = 45f;
    }
    //*******************************************************************************************
    //     FOR PLAYER BEHAVIORS AND STATES
    //*******************************************************************************************
    public void WalkActive()
    {
        // Acts only when the stick has forward or back input. Sideways-only input leaves the state
        // and sound unchanged.
        if (joystick.position.y != 0f)
        {
            // Undoes a rotation made elsewhere by turning the child -100 degrees about Y and
            // restoring normal time. Clearing the flag makes this run once per rotation.
            if (isEmptyBodyRotated)
            {
                // make the time scale to 1
                Time.timeScale = 1;
                // Rotate the sepearte body of player wich will be attached to actuall player, and not attached to player body
                emptybody.Rotate(Vector3.up * (-100));
                isEmptyBodyRotated = false;
            }
            playerAnimation.WalkAnimation();
            isWalking = true;
            isRunning = false;
            isSwimming = false;
            // The run sound belongs to the walk state. RunActive starts no sound.
            SoundManager.Instance.playRunSound();
        }
    }


    // make player in running mode
    public void RunActive()
    {
        if (joystick.position.y != 0f)
        {
            playerAnimation.RunAnimation();
            isWalking = false;
            isRunning = true;
            isSwimming = false;
        }
    }

    // make player in swimming mode
    public void SwimActive()
    {
        if (joystick.position.y != 0f)
        {
            if (isEmptyBodyRotated)
            {
                // make the time scale to 1
                Time.timeScale = 1;
                emptybody.Rotate(Vector3.up * (-100));
                isEmptyBodyRotated = false;
            }
            playerAnimation.SwimAnimation();
            isWalking = false;
            isRunning = false;
            isSwimming = true;
            SoundManager.Instance.playSwimSound();
        }
    }

    /// <summary>
    /// Latches on the first stick movement in level 0, so the tutorial event is logged once per
    /// Player instance.
    /// </summary>
    bool DontRun = false;
    // The main part of player control, responsible for player movement, behaviour everything
    public void NavigatePlayer()
    {
        x = joystick.position.x;
        y = joystick.position.y;

        if(UserPrefs.currentLevel == 0 && !DontRun)
        {
            if (x != 0 || y != 0)
            {
                DontRun = true;
                GAManager.Instance.LogDesignEvent("Tutorial:JoystickMoved");
            }
        }

        // if joystick postion is zero that means player's not moving
        if (joystick.position.y == 0f)
        {
            // The camera drifts out toward 28 while idle and in toward 24.5 while moving, at 2
            // units per second. The check comes before the step, so it can pass the limit by one
            // frame's step.
            if(follow.myDistance <= 28)
            {
                follow.myDistance += Time.deltaTime * 2;
            }

            isWalking = false;
            isSwimming = false;
            isRunning = false;
            PLayerLandWaterObj.watereffect.SetActive(false);
            // if current animation is bite low or high then continue to do animaion otherwise write idle animation
            if (playerAnimation.CurrentAnimationEquals("BiteHigh") == false && playerAnimation.CurrentAnimationEquals("BiteLow") == false)
            {
                // Idle is skipped while a bite bool is set, so an attack in progress is not
                // replaced by idle.
                playerAnimation.IdleAnimation();
            }
            SoundManager.Instance.stopRunSound();


        }
        else
        {
            if (follow.myDistance >= 24.5)
            {
                follow.myDistance -= Time.deltaTime * 2;
            }

            // Runs on every moving call while the level 1 tutorial is pending in career mode.
            // Needs an object tagged Tutorial.
            if (!UserPrefs.tutorialDone && UserPrefs.tutorialLevel == 1 && Constants.currentModeType == Constants.ModeType.CAREERMODE)
            {
                Debug.Log(" calling from nav func");
                Debug.Log(UserPrefs.tutorialLevel);
                GameObject.FindWithTag("Tutorial").GetComponent<TutorialController>().onClick();
            }

            if (PLayerLandWaterObj.OnWater)
            {
                PLayerLandWaterObj.watereffect.SetActive(true);
            }

            // Only the forward axis moves the body and x only turns it. Full forward: 3 local
            // units, turned to world space, times 5, gives 15 units per second.
            moveDirection = new Vector3(0, 0, y * 3);

            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= 5;

            moveDirection.y -= Gravity * Time.deltaTime;

            // During an attack the player neither moves nor turns, but the camera zoom above still
            // runs.
            if (!control.isAttack)
            {
                controller.Move(moveDirection * Time.deltaTime);
                    // turnSpeed is in degrees per second, scaled by stick x. Full sideways at 45
                    // turns the player 45 degrees per second.
                    transform.Rotate(0, x * turnSpeed * Time.deltaTime, 0);
            }
        }
    }



    // for player attack with range attack, main attack, poison attack.
    public void Attack(int attackNum)
    {
            if (!playerHealth.getDeathStatus())
            {
                if (!UserPrefs.tutorialDone && UserPrefs.tutorialLevel == 2 && Constants.currentModeType == Constants.ModeType.CAREERMODE)
                {
                    GameObject.FindWithTag("Tutorial").GetComponent<TutorialController>().onClick();
                }

                // 0 is the high bite, 1 the low bite, 2 the coil and 3 the running attack; other
                // values do nothing. Each is skipped while its bool is already set, so repeated
                // presses do not restart it.
                if (attackNum == 0)
                {
                    if (playerAnimation.CurrentAnimationEquals("BiteHigh") == false)
                    {
                        playerAnimation.BiteHighAnimation();
                    }
                }
                else if (attackNum == 1)
                {
                    if (playerAnimation.CurrentAnimationEquals("BiteLow") == false)
                    {
                        playerAnimation.BiteLowAnimation();
                    }
                }
                else if (attackNum == 2)
                {
                    if (playerAnimation.CurrentAnimationEquals("Coil") == false)
                    {
                        playerAnimation.CoilAnimnation();
                    }
                }
                else if (attackNum == 3)
                {
                    if (playerAnimation.CurrentAnimationEquals("RunHumanAttack") == false)
                        playerAnimation.RunningHumanAttackAnimnation();
                }
            }
    }

    // function for player attack with spell.
    public void SpellAttack(int spellID)
    {
        // Fire (0) or thunder (1) is spawned at the player and held, following it, until ReleaseSpell throws it.
        GameObject spell = spellID == 0 ? playerPower.getFireBallSpell() : spellID == 1 ? playerPower.getThunderSpell() : null;
        if (spell && !isSpellCast && !playerHealth.getDeathStatus())
        {
            // A cast spends one charge of that spell. With none left, the spell menu opens to refill it instead.
            if ((spellID == 0 ? UserPrefs.fireSpellCounter : UserPrefs.thunderSpellCounter) < 1)
            {
                Variables.depletedSpellID = spellID;
                Instantiate(Resources.Load("uGUIMenus/SpellMenu"));
                return;
            }
            if (spellID == 0)
                UserPrefs.fireSpellCounter--;
            else
                UserPrefs.thunderSpellCounter--;
            UserPrefs.Save();
            eventHandler.UpdateLabels();
            spellPower = Instantiate(spell, transform.position, transform.rotation);
            spellPower.transform.SetParent(transform);
            isSpellCast = true;
        }
    }

    // for player to release spell power, after spell charging
    public void ReleaseSpell()
    {
        if (!playerHealth.getDeathStatus())
        {
            // Does nothing while no spell is held.
            if (spellPower)
            {
                isSpellCast = false;
                spellPower.GetComponent<Spell>().throwSpell();
                // Detached after the throw, so the spell no longer follows the player's transform.
                spellPower.transform.SetParent(null);
            }
        }
    }


    // player sit down 
    public IEnumerator SitInPosition()
    {
        // to change the state of the player to sit(idle) down, has not been used yet.
        
        yield return new WaitForSeconds(0.3f);
    }



    // player stand up
    public IEnumerator SleepInPosition()
    {
        // to change the state of the player to sit(idle) down, has not been used yet.

        yield return new WaitForSeconds(0.3f);
    }



    // player gethit
    public void GetHit(float damage)
    {
        // Both the health flag and the shared Variables.isDead must be false for a hit to count.
        if (!playerHealth.getDeathStatus())
        {
            if (!Variables.isDead)
            {
                // Levels 2 and 13 lose 0.22 per hit; all other levels lose 0.14.
                if (UserPrefs.currentLevel == 2 || UserPrefs.currentLevel == 13)
                {
                    // reduce health
                    eventHandler.reduceHealth(0.22f);
                }
                else
                {
                    eventHandler.reduceHealth(0.14f);
                }

                // show player health bar
                eventHandler.showPlayerHealthBar();

                // set a timestamp for the player health bar
                eventHandler.setPlayerHitTimeStamp();

                // check if player is dead, if dead return 'true'
                playerHealth.setDeathStatus(eventHandler.isPlayerDead());

                // if player is dead now, then go to dead animatio, no use of it but it has to be
                if (playerHealth.getDeathStatus() == true)
                {
                    // Set globally so later GetHit calls stop and other code sees the death.
                    Variables.isDead = true;

                    float waitTime = 5;
                    // player to go into death animation, and after seting in the death animation, 
                    playerAnimation.DeathAnimation();

                    // also invoking method to show the level fail popup after waiting for couple of seconds
                    Invoke("LevelFailPopup", waitTime);
                }
            }
        }
    }


    public void LevelFailPopup()
    {
        Camera.main.GetComponent<GameOverManager>().LevelFail();
    }

    private void restartGamePlay()
    {
        Application.LoadLevel("Jungle");
    }

    public void playAttackSound() {
        GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
    }


}
