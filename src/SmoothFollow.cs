/*
 * Gameplay camera. Awake sets the joystick's enable flag from UserPrefs.accelerometerFactor,
 * spawns the "Player/Anaconda" prefab at the "DefaultPosition" object and targets the object named
 * "EmptyBody". Update eases the shared height toward CameraRotation.y within a band during
 * GAMEPLAY and TUTORIAL. Outside CAMERAROTATION, LEVELCOMPLETE, RATEUS, CRASHED and TIMEOVER it
 * then resets height, localHeight and distance from this instance's values. LateUpdate sets the
 * camera distance units behind the target along its damped rotation and aims at it, and
 * SetCameraAngle maps UserPrefs.currentCameraControl to a fixed target yaw.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

    // The target we are following

    public Transform target;



    public float heightDamping = 2.0f;

    public float rotationDamping = 3.0f;



    /// <summary>
    /// distance and height are static, so every instance and any outside writer share one value.
    /// LateUpdate reads distance directly.
    /// </summary>
    public static float distance = 0.1f;

    public static float height = 0.1f;



    private bool setting;



    private bool stopLookAt;

    private Transform deer;

    public static float localHeight;

    /// <summary>
    /// With minFactor 10 and localHeight 9.5, the height floor is 0.95, and a CameraRotation.y at
    /// or below it is raised to 9.5/9, about 1.056.
    /// </summary>
    public static int minFactor = 10;

    private int lerpSpeed = 8;

    private float myHeight = 8.5f;

    public float myDistance = 0.4f;

    private bool checkJoyStick;

    private EasyMobileJoystick mobileJoyStick;

    private Cat myCat;

    private GameObject myCatObj;

    private string playerName;

    private GameObject defaultPosition;
    void Awake()
    {
        // A factor of 2 enables the on-screen joystick and 1 disables it. Any other value leaves
        // it as it is and mobileJoyStick stays unassigned.
        if (UserPrefs.accelerometerFactor == 2 && !checkJoyStick)
        {
            checkJoyStick = true;
            mobileJoyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
            mobileJoyStick.enableJoyStick = true;
        }
        else if (UserPrefs.accelerometerFactor == 1)
        {
            mobileJoyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
            mobileJoyStick.enableJoyStick = false;
        }
        playerName = "Player/" + "Anaconda";
        defaultPosition = GameObject.FindWithTag("DefaultPosition");
        // InitiatePlayer runs in Awake, so target is set before the first LateUpdate.
        InitiatePlayer();
    }



    void Start()
    {

        // These override the 8.5 initialiser and any Inspector value of myDistance. distance
        // itself keeps its old static value, 0.1 at first, until the first Update outside the
        // listed states copies 25.2 into it.
        myHeight = 9.5f;
        myDistance = 25.2f;

        height = myHeight;
        localHeight = height;
        stopLookAt = false;
        // Each start resets camera control to 0, the initial view code.
        UserPrefs.currentCameraControl = 0;
        Variables.cameraDistance = myDistance;
        Variables.cameraHeight = myHeight;

    }

    // Update is called once per frame     
    void Update()
    {
        
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {

            // CameraRotation.y is raised before the lerp so that height never eases toward a value
            // below the floor.
            if (CameraRotation.y <= localHeight / minFactor)
            {
                CameraRotation.y = localHeight / (minFactor - 1);
            }

            // At 60 fps, deltaTime*8 is about 0.13, so height covers roughly 13% of the gap to
            // CameraRotation.y per frame, then gets clamped to between localHeight/minFactor and
            // localHeight.
            height = Mathf.Lerp(height, CameraRotation.y, Time.deltaTime * lerpSpeed);


            if (height < localHeight / minFactor)
            {
                height = localHeight / minFactor;

            }

            if (height > localHeight)
            {
                height = localHeight;
            }
        }
        else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TUTORIAL)
        {
            if (CameraRotation.y <= localHeight / minFactor)
            {
                CameraRotation.y = localHeight / (minFactor - 1);
            }

            height = Mathf.Lerp(height, CameraRotation.y, Time.deltaTime * lerpSpeed);


            if (height < localHeight / minFactor)
            {
                height = localHeight / minFactor;

            }

            if (height > localHeight)
            {
                height = localHeight;
            }
        }

        // The listed states keep the current values. All other states, GAMEPLAY and TUTORIAL
        // included, restore height and localHeight from myHeight and distance from myDistance
        // every frame, after the clamping above.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION ||
                SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELCOMPLETE ||
                SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.RATEUS ||
                SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CRASHED ||
                SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TIMEOVER)
        {
        }
        else
        {
            height = myHeight;
            localHeight = height;
            distance = myDistance;
        }

    }
    void LateUpdate()
    {
        // Without a target the camera stays where it is.
        if (!target)
            return;

        // Calculate the current rotation angles

        float wantedRotationAngle = target.eulerAngles.y;

        float currentRotationAngle = transform.eulerAngles.y;
        float wantedRotationAngleX = target.eulerAngles.x;
        float currentRotationAngleX = transform.eulerAngles.x;
        float wantedRotationAngleZ = target.eulerAngles.z;
        float currentRotationAngleZ = transform.eulerAngles.z;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        // Pitch and roll are damped the same way, so the camera follows all three angles. With
        // rotationDamping 3 at 60 fps the factor is 0.05, about 5% of the angle gap per frame.
        currentRotationAngleX = Mathf.LerpAngle(currentRotationAngleX, wantedRotationAngleX, rotationDamping * Time.deltaTime);
        currentRotationAngleZ = Mathf.LerpAngle(currentRotationAngleZ, wantedRotationAngleZ, rotationDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(currentRotationAngleX, currentRotationAngle, currentRotationAngleZ);

        // Set the position of the camera on the z-axis to the distance away from the target.
        transform.position = target.position;
        // For example, with distance 25.2 and a damped rotation of zero, the camera sits 25.2
        // units along negative z from the target.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Always look at the target

        transform.LookAt(target);

    }

    private void SetCameraFOVForIphone()
    {



    }

    public void SetCameraAngle()
    {
        // Codes 0 to 8 each select a view. Any other value only sets currentCameraControl to 1, so
        // the main view appears on the next call.
        if (UserPrefs.currentCameraControl == 0)
        {
            SetInitialCameraView();
        }
        else if (UserPrefs.currentCameraControl == 1)
        {
            SetMainCameraView();
        }
        else if (UserPrefs.currentCameraControl == 6)
        {

            SetBottomLeftCameraView();
        }
        else if (UserPrefs.currentCameraControl == 4)
        {

            SetTopLeftCameraView();
        }
        else if (UserPrefs.currentCameraControl == 3)
        {

            SetTopCameraView();
        }
        else if (UserPrefs.currentCameraControl == 2)
        {

            SetTopRightCameraView();
        }
        else if (UserPrefs.currentCameraControl == 8)
        {

            SetBottomRightCameraView();
        }
        else if (UserPrefs.currentCameraControl == 5)
        {

            SetTopFrontCameraView();
        }

        else if (UserPrefs.currentCameraControl == 7)
        {

            SetBottomCameraView();
        }
        else
        {
            UserPrefs.currentCameraControl = 1;
        }
    }
    /// <summary>
    /// Each view helper gives the target the same 14.58727 pitch and a fixed yaw, and gives
    /// CameraRotation.x its own yaw value plus rotationFactor.
    /// </summary>
    private void SetTopCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 270, 0));
        CameraRotation.x = 270f + CameraRotation.rotationFactor;
    }
    private void SetBottomCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 90f, 0));
        CameraRotation.x = 90f + CameraRotation.rotationFactor;
    }
    private void SetTopLeftCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 226, 0));
        CameraRotation.x = 227f + CameraRotation.rotationFactor;
    }
    private void SetTopRightCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 317, 0));
        CameraRotation.x = 330f + CameraRotation.rotationFactor;
    }
    private void SetBottomLeftCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 137, 0));
        CameraRotation.x = 136f + CameraRotation.rotationFactor;
    }
    private void SetBottomRightCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 42, 0));
        CameraRotation.x = 47f + CameraRotation.rotationFactor;
    }
    private void SetTopFrontCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 180, 0));
        CameraRotation.x = 180f + CameraRotation.rotationFactor;
    }
    private void SetMainCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 0, 0));
        CameraRotation.x = 0 + CameraRotation.rotationFactor;
    }
    private void SetInitialCameraView()
    {
        SetDefaultsPosition();

        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 180, 0));
        // Unlike the other views, CameraRotation.x gets rotationFactor alone, even though the
        // target yaw is 180.
        CameraRotation.x = CameraRotation.rotationFactor;
    }
    private void SetDefaultsPosition()
    {

    }
    private void InitiatePlayer()
    {
        // The prefab must sit under a Resources folder at "Player/Anaconda". The camera does not
        // follow the spawned object itself but the object named "EmptyBody" found anywhere in the
        // scene.
        myCatObj = (GameObject)Instantiate(Resources.Load(playerName), defaultPosition.transform.position, defaultPosition.transform.rotation);
        target = GameObject.Find("EmptyBody").transform;

        // The level number is appended to the event name, giving for example
        // "GamePlay:LevelStart3" for level 3.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart" + UserPrefs.currentLevel);
    }
    private void setcurrentPlayers()
    {
        // Episodes 1 to 3 map to the same player number; any other episode leaves currentPlayer
        // unchanged.
        if (UserPrefs.currentEpisode == 1)
        {
            UserPrefs.currentPlayer = 1;
        }
        else if (UserPrefs.currentEpisode == 2)
        {
            UserPrefs.currentPlayer = 2;
        }
        else if (UserPrefs.currentEpisode == 3)
        {
            UserPrefs.currentPlayer = 3;
        }

    }
    private void setCameraDistanceHeight()
    {
        // All three players get distance 13. Player 1 gets height −1 and players 2 and 3 get 0,
        // while any other value changes nothing.
        if (UserPrefs.currentPlayer == 1)
        {
            distance = 13f;
            height = -1f;
        }
        else if (UserPrefs.currentPlayer == 2)
        {
            distance = 13f;
            height = 0f;
        }
        else if (UserPrefs.currentPlayer == 3)
        {
            distance = 13f;
            height = 0f;
        }
    }

    public void SetEscapeCamera(GameObject obj)
    {
        stopLookAt = true;
        deer = obj.transform;
    }

    public void SetLionCamera()
    {
        // distance is static, so LateUpdate uses 160 at once. Update puts myDistance back on the
        // next frame unless the state is one of the listed states.
        distance = 160;
    }

    private void TurnOnCat()
    {
        // For hats, glasses and shoes, −1 means none is chosen, and an item is shown only when its
        // chosen index is unlocked. Hats and glasses are shown by UserPrefs.playerID rather than
        // by the chosen index.
        if (myCat.currHat != -1)
        {
            if (myCat.unlockedHats[myCat.currHat])
            {
               myCatObj.GetComponent<CuteCatOutfitController>().showHat(UserPrefs.playerID);
            }
        }
        if (myCat.currGlasses != -1)
        {
            if (myCat.unlockedGlasses[myCat.currGlasses])
            {
                myCatObj.GetComponent<CuteCatOutfitController>().showGlasses(UserPrefs.playerID);
            }
        }
        if (myCat.currShoes != -1)
        {
            if (myCat.unlockedShoes[myCat.currShoes])
            {

                // Shoes use CuteCatOutfitController for catNo below 3 and
                // FlufflyCatOutfitController for 6 and above. Cats 3 to 5 get no shoes shown.
                if (myCat.catNo < 3)
                {
                    myCatObj.GetComponent<CuteCatOutfitController>().showShoes();
                }
                else if (myCat.catNo >= 6)
                {
                    myCatObj.GetComponent<FlufflyCatOutfitController>().showShoes();
                }
            }
        }
    }
}
