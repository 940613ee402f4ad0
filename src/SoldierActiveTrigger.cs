/*
 * Sits on a child trigger of a SoldierAI. While a Player-tagged collider is inside, the soldier's
 * Fire flag and the animator's Fire bool are true, and both go false when it leaves.
 */
using UnityEngine;
using RAIN.Core;

public class SoldierActiveTrigger : MonoBehaviour
{
    SoldierAI SoldierAIObj;

	// Use this for initialization
	void Awake()
    {
        SoldierAIObj = GetComponentInParent<SoldierAI>();
	}
	
    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            SoldierAIObj.Fire = true;
            SoldierAIObj.anim.SetBool("Fire", true);
        }
    }
    
    void OnTriggerExit(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            SoldierAIObj.Fire = false;
            SoldierAIObj.anim.SetBool("Fire", false);
        }
    }


}
