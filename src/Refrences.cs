/*
 * Sets up a level scene. Awake collects animal running points and population objects, instantiates
 * the prefab for the current career level or the free-mode prefab, caches free-mode spawn
 * positions and deactivates the career-mode population matching the level's target type. Start
 * then finds the HUD, player, NPC follow points and radar, and places the player at the level's
 * start transform. It hides the HUD outside free mode, or shows it after one second in free mode.
 * Other code uses the public fields and calls ShowHud and InstantiateOnDeath.
 */
using UnityEngine;

public class Refrences : MonoBehaviour {

	/**	Static references for human animations	*/
	public const string ATTACK		= "Attack";
	public const string RUN			= "Run";
	public const string IDLE		= "Idle";
	public const string FIRE		= "Fire";
	public const string DEATH		= "Death";

	/**	Static references for animal animations	*/
	public const string LOIN		= "Loin";
	public const string BEAR		= "Bear";
	public const string WOLF		= "Wolf";
	public const string CROCODILE	= "Crocodile";
	public const string DEER		= "Deer";
	public const string COW			= "COW";
	public const string BUFALLO		= "Buffalo";
	public const string GOAT		= "Goat";
	public const string SPEED		= "Speed";
	public const string TARGET 		= "Target";

	/**	Static references for human behaviours	*/
	public const string MOVETOWARDSPLAYER = "MoveTowardsPlayer";
	public const string ATTACKPLAYER = "AttackPlayer";
	public const string RUNAWAY = "RunAway";


	[HideInInspector] public GameObject Player;
	public GameObject Josytick;
	public GameObject[] LevelData;
	public Transform[] LevelPositionsForPlayer;
	public GameObject FreeModeData;
	public Transform FreeModeSpawnPoints;

	public Transform AnimalRunningPointsParent;

	public GameObject[] FreeModesRefrences;


	private Vector3[] transformData;
	[HideInInspector] public GameObject[] AnimalRunningPoints;
	private GameObject newGameObject;

	[HideInInspector] public Transform NPCPosotionAfterAttack;
	[HideInInspector] public Transform NPCPosotionAfterAttack2;

	private Radar RadarObj;

	[HideInInspector]public CanvasGroup HudCanvasGroup;

	public GameObject PopulationParent;
	private GameObject[] Population;
	private const string NPC_POSITION_AFTER_ATTACK = "HumanFollowPoint";
	private const string NPC_POSITION_AFTER_ATTACK_2 = "NPCPostionAfterAttack";
	private int spawnPointIndex;


	void Awake()
	{
		// Only direct children of AnimalRunningPointsParent are collected, in hierarchy order.
		AnimalRunningPoints = new GameObject[AnimalRunningPointsParent.childCount];
		for(int i = 0 ; i < AnimalRunningPointsParent.childCount ; i++)
		{
			AnimalRunningPoints[i] = AnimalRunningPointsParent.GetChild (i).gameObject;
		}
		EnableLevelData();
		FreeModeOnly();
		// GetPopulation must run before HidePopulationAccordanceToLevel, which reads the
		// Population array it fills.
		GetPopulation();
		HidePopulationAccordanceToLevel();
	}

	void Start()
	{
		HudCanvasGroup = GameObject.FindWithTag ("Hud").GetComponent<CanvasGroup>();
		Player = GameObject.FindWithTag("Player");
		// Positioning relies on Player, found just above; LevelPositionsForPlayer is indexed by
		// the current level in every mode.
		PlayerPositioningPerLevel();

		NPCPosotionAfterAttack = GameObject.Find(NPC_POSITION_AFTER_ATTACK).transform;
		NPCPosotionAfterAttack2 = GameObject.Find(NPC_POSITION_AFTER_ATTACK_2).transform;

		RadarObj = Camera.main.GetComponent<Radar> ();

		if(!Constants.currentModeType.Equals(Constants.ModeType.FREEMODE))
		{
			ShowHud(false);
		}
		else
		{
			// Invoke looks the method up by name, so renaming ShowHudForFreeMode breaks this call
			// without a compile error.
			Invoke("ShowHudForFreeMode",1);
		}

	}

	void ShowHudForFreeMode()
	{
		ShowHud(true); 
	}

	void PlayerPositioningPerLevel(){
		Player.transform.position = 	LevelPositionsForPlayer[UserPrefs.currentLevel].position;
		Player.transform.localEulerAngles = 	LevelPositionsForPlayer[UserPrefs.currentLevel].localEulerAngles; 
	}

	void EnableLevelData()
	{
		if(Constants.currentModeType == Constants.ModeType.CAREERMODE)
		{
			for(int i = 0 ; i < LevelData.Length ; i++)
			{
				// Only LevelData[currentLevel] is instantiated; when currentLevel is not a valid
				// index the loop finds no match and no level prefab is created.
				if(i == UserPrefs.currentLevel)
				{
					Instantiate(LevelData[i],Vector3.zero,Quaternion.identity);
					break;
				}
			}
		}
		else if(Constants.currentModeType == Constants.ModeType.FREEMODE)
		{
			Instantiate(FreeModeData,Vector3.zero,Quaternion.identity);
		}
	}

	void FreeModeOnly()
	{
		if(Constants.currentModeType == Constants.ModeType.FREEMODE)
		{
			transformData = new Vector3[FreeModeSpawnPoints.childCount];
			for(int i= 0; i < transformData.Length ; i++)
			{
				transformData[i] = FreeModeSpawnPoints.GetChild (i).transform.position;
			}
		}
	}

	/// <summary>
	/// Respawns an object at a random free-mode spawn point. transformData is filled only by
	/// FreeModeOnly in free mode, so this needs free mode. The first prefab whose name appears
	/// inside the given name wins; for example, "Wolf(Clone)" matches a prefab named Wolf. With no
	/// match, nothing is created.
	/// </summary>
	public void InstantiateOnDeath(string name)
	{
		// Integer Random.Range excludes the maximum, so with 4 spawn points the index is 0 to 3.
		spawnPointIndex = Random.Range(0, transformData.Length);
		for(int i = 0 ; i < FreeModesRefrences.Length ; i++)
		{
			if(name.Contains(FreeModesRefrences[i].name))
			{
				Instantiate(FreeModesRefrences[i], transformData[spawnPointIndex], Quaternion.identity);
				break;
			}
		}

	}

	/// <summary>
	/// Needs HudCanvasGroup and RadarObj, which Start assigns. Joystick children 0 and 1 are
	/// toggled together with the canvas group.
	/// </summary>
	public void ShowHud(bool value){

		if (value == false) {
			Josytick.transform.GetChild (0).GetComponent<GUITexture>().enabled = false;
			Josytick.transform.GetChild (1).GetComponent<GUITexture>().enabled = false;
			HudCanvasGroup.alpha = 0;
			HudCanvasGroup.blocksRaycasts = false;


			RadarObj.enabled = false;
		}
		else{
			Josytick.transform.GetChild (0).GetComponent<GUITexture>().enabled = true;
			Josytick.transform.GetChild (1).GetComponent<GUITexture>().enabled = true;
			HudCanvasGroup.alpha = 1;
			HudCanvasGroup.blocksRaycasts = true;
			RadarObj.enabled = true;
		}

		// Applied after either branch, so in free mode the radar stays off even when the HUD is
		// shown.
		if(Constants.currentModeType == Constants.ModeType.FREEMODE)
		{
			RadarObj.enabled = false;
		}
	}

	void GetPopulation()
	{
		Population = new GameObject[PopulationParent.transform.childCount];
		for(int i = 0 ; i < Population.Length ; i++)
		{
			Population[i] = PopulationParent.transform.GetChild(i).gameObject;
		}
	}

	void HidePopulationAccordanceToLevel()
	{
		// Only career mode hides anything. Each level type maps to the population tag of its
		// target, and unlisted types hide nothing.
		if(Constants.currentModeType == Constants.ModeType.CAREERMODE)
		{
			if(Constants.currentLevelType == Constants.LevelType.AXEMAN_KILLING)
			{
				HideObjectPopulation("AxeMan");
			}
			else if(Constants.currentLevelType == Constants.LevelType.RUNNING_HUMAN_KILLING)
			{
				HideObjectPopulation("RunningHuman");
			}
			else if(Constants.currentLevelType == Constants.LevelType.FISHERMAN_KILLING)
			{
				HideObjectPopulation("FisherMan");
			}
			else if(Constants.currentLevelType == Constants.LevelType.WOLF_KILLING)
			{
				HideObjectPopulation("Wolf");
			}
			else if(Constants.currentLevelType == Constants.LevelType.DEER_KILLING)
			{
				// DEER and LOIN are this class's constants, so the tags compared are Deer and
				// Loin.
				HideObjectPopulation(DEER);
			}
			else if(Constants.currentLevelType == Constants.LevelType.COW_KILLING)
			{
				HideObjectPopulation("Cow");
			}
			else if(Constants.currentLevelType == Constants.LevelType.LION_KILLING)
			{
				HideObjectPopulation(LOIN);
			}
			else if(Constants.currentLevelType == Constants.LevelType.GOAT_KILLING)
			{
				HideObjectPopulation("Goat");
			}
			else if(Constants.currentLevelType == Constants.LevelType.BUFFALO_KILLING)
			{
				HideObjectPopulation("Buffalo");
			}
		}

	}

	void HideObjectPopulation(string tag)
	{
		for(int i = 0 ; i < Population.Length ; i++)
		{
			// Only direct children of PopulationParent are checked; matching children are
			// deactivated, not destroyed.
			if(Population[i].CompareTag(tag))	
			{
				Population[i].SetActive(false);
			}
		}
	}

}
