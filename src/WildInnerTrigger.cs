/*
 * Inner attack trigger of a WildNPC. When the player enters while their health bar is above zero,
 * it marks the attack in the RAIN working memory, the animator and the EnemyAttackController, and
 * starts a repeating animal sound. While the player stays, the animal is turned to face them and
 * falls back to Idle once health reaches zero. On exit it switches to Run and stops attacking.
 */
using UnityEngine;
using RAIN.Core;

public class WildInnerTrigger : MonoBehaviour
{

    WildNPC WildObj;
    EnemyAttackController controller;


    Vector3 LookAtTowardsPlayer;
    Vector3 Look;
    Quaternion LookAt;

    void Awake()
    {
        WildObj = GetComponentInParent<WildNPC>();
        controller = GetComponentInParent<EnemyAttackController>();
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            if (WildObj.obj.HudCanvasGroup.gameObject.GetComponent<EventHandler>().playerHealthBar.fillAmount > 0)
            {
                WildObj.rig.AI.WorkingMemory.SetItem<bool>("AttackPlayer", true);
                WildObj.anim.SetBool("Attack", true);
                controller.IsInAttackingRange = true;
                // Cancelling first stops a re-entry from stacking a second repeat. The sound plays
                // at once and then every 5 seconds.
                CancelInvoke();
                InvokeRepeating("playSound", 0, 5.0f);
            }

        }
    }


    void OnTriggerStay(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            Look = WildObj.obj.Player.transform.position - WildObj.gameObject.transform.position;

            LookAt = Quaternion.LookRotation(Look);
            // Zeroing the x and z parts leaves only the turn about the vertical axis, so the
            // animal stays upright when the player is higher or lower.
            LookAt.x = 0;
            LookAt.z = 0;

            WildObj.gameObject.transform.rotation = LookAt;


        }

        // This check runs for any collider staying in the trigger, not only the player.
        if (WildObj.obj.HudCanvasGroup)
        {
            if (WildObj.obj.HudCanvasGroup.gameObject.GetComponent<EventHandler>().playerHealthBar.fillAmount <= 0)
            {
                WildObj.anim.SetBool("Idle", true);
            }
        }
    }

    void OnTriggerExit(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            WildObj.rig.AI.WorkingMemory.SetItem<bool>("AttackPlayer", false);
            WildObj.anim.SetBool("Run", true);
            controller.IsInAttackingRange = false;
            // The animal stops calling once the player has left.
            CancelInvoke();
        }
    }

    void playSound()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {

            // The sound index depends on the parent's tag: Deer 1, Wolf 2, Bear 3, Crocodile 4,
            // Loin 5 and Cow 6. Any other tag plays nothing.
            if (transform.parent.tag.Equals("Wolf"))
            {
                SingeltonBase<SoundManager>.Instance.playAnimalSound(2);
            }
            else if (transform.parent.tag.Equals("Deer"))
            {
                SingeltonBase<SoundManager>.Instance.playAnimalSound(1);
            }
            else if (transform.parent.tag.Equals("Bear"))
            {
                SingeltonBase<SoundManager>.Instance.playAnimalSound(3);
            }
            else if (transform.parent.tag.Equals("Crocodile"))
            {
                SingeltonBase<SoundManager>.Instance.playAnimalSound(4);
            }
            else if (transform.parent.tag.Equals("Loin"))
            {
                SingeltonBase<SoundManager>.Instance.playAnimalSound(5);
            }
            else if (transform.parent.tag.Equals("Cow"))
            {
                SingeltonBase<SoundManager>.Instance.playAnimalSound(6);
            }

        }
    }

}
