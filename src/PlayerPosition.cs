/*
 * Moves this object, when it starts, to a spawn point under the "SpawnPositions" object, chosen
 * from flags in Variables. isSpawnPos1 leads to SpawnPosition2, isSpawnPos2 leads to
 * SpawnPosition1, and otherwise DefaultPosition is used. The flag that was used is cleared, so the
 * next start falls back to the default unless it is set again.
 */
using UnityEngine;




public class PlayerPosition : MonoBehaviour
{

    private Transform spawnPos1;
    private Transform spawnPos2;
    private Transform defaultSpawnPos;

    void Start()
    {
        spawnPos1 = GameObject.FindWithTag("SpawnPositions").transform.FindChild("SpawnPosition1");
        spawnPos2 = GameObject.FindWithTag("SpawnPositions").transform.FindChild("SpawnPosition2");
        defaultSpawnPos = GameObject.FindWithTag("SpawnPositions").transform.FindChild("DefaultPosition");

        setPlayerPosition();
    }


    private void setPlayerPosition()
    {

        // isSpawnPos1 is checked first, so if both flags are set only it is cleared and
        // isSpawnPos2 stays set.
        if (Variables.isSpawnPos1)
        {
            this.transform.position = spawnPos2.position;
            this.transform.rotation = spawnPos2.rotation;
            Variables.isSpawnPos1 = false;

        }
        else if (Variables.isSpawnPos2)
        {
            this.transform.position = spawnPos1.position;
            this.transform.rotation = spawnPos1.rotation;
            Variables.isSpawnPos2 = false;
        }
        else
        {
            this.transform.position = defaultSpawnPos.position;
            this.transform.rotation = defaultSpawnPos.rotation;
        }

    }
}
