/*
 * Places the object tagged "Player" at the start point for UserPrefs.currentLevel. Its x, z and
 * yaw come from the matching PlayerPositionPerLevel transform, while its own height, pitch and
 * roll are kept. ShoutingMan stays active only on level 0.
 */
using UnityEngine;

public class PlayerGenration : MonoBehaviour {

    public Transform[] PlayerPositionPerLevel;
    public Transform Parent;
    public static Vector3 PlayerPosition, PlayerRotation;

    public Transform SimpleHumansParent;
    public Transform SwimHumanParent;
    public Transform JetSkiParent;
    public Transform AnimalsParent;

    private Transform Player;
    public GameObject ShoutingMan;
    void Awake() {

    }
	// Use this for initialization
	void Start () {
        Player = GameObject.FindGameObjectWithTag("Player").transform;

        if (UserPrefs.currentLevel != 0)
        {
            ShoutingMan.SetActive(false);
        }
        // PlayerPositionPerLevel needs an entry for every level index that can be reached, or this
        // indexing throws.
        Player.position = new Vector3(PlayerPositionPerLevel[UserPrefs.currentLevel].position.x, Player.position.y,
            PlayerPositionPerLevel[UserPrefs.currentLevel].position.z);

        Player.rotation = Quaternion.Euler(Player.eulerAngles.x, PlayerPositionPerLevel[UserPrefs.currentLevel].eulerAngles.y,
          Player.eulerAngles.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
