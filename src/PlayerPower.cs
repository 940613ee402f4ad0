/*
 * Loads the fire and thunder spell prefabs from Resources once, when constructed, and returns
 * those same references from its two getters.
 */
using UnityEngine;

public class PlayerPower {
    private GameObject fireSpell;
    private GameObject thunderSpell;
    public PlayerPower()
    {
        fireSpell = (GameObject)Resources.Load("Effects/FireBall");
        thunderSpell = (GameObject)Resources.Load("Effects/ThunderBall");
    }

    public GameObject getFireBallSpell()
    {
        return this.fireSpell;
    }

    public GameObject getThunderSpell()
    {
        return this.thunderSpell;
    }
}
