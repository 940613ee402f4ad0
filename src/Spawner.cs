/*
 * Stores the spawner's position and rotation in Start, so each spawn() copy appears at that stored
 * pose even if the spawner later moves.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

    public GameObject object_to_spawn;
    private Vector3 spawnPosition;
    private Quaternion spawnRotation;

    // Use this for initialization
    void Start () {
        spawnPosition = this.transform.position;
        spawnRotation = transform.rotation;
    }
	
    public void spawn(){
        Instantiate(object_to_spawn , spawnPosition , spawnRotation);
    }
}
