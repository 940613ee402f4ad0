/*
 * Damages the player at a fixed interval while another component has set IsInAttackingRange and
 * the Animator's "Death" bool is false.
 */
using UnityEngine;

public class EnemyAttackController : MonoBehaviour {

    public float attackDuration = 2.0f;
    public float attackDamage;
    private GameObject playerObject;
    private float attackTimeStamp;
    private Animator anim;
    private bool isInAttackingRange;
    public bool IsInAttackingRange
    {
        get { return isInAttackingRange; }
        set { isInAttackingRange = value; }
    }


    void Start()
    {
        playerObject = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        attackTimeStamp = 0.0f;
        attackDuration = 2.0f;
    }

    void Update()
    {
        // The timestamp starts at 0 and the interval at 2, so the first hit lands once Time.time
        // passes 2. With the last hit at 10, the next lands on the first frame after 12.
        if (isInAttackingRange && !anim.GetBool("Death") && (Time.time > attackTimeStamp + attackDuration))
        {
            attackTimeStamp = Time.time;
            deliverAttack();
        }
    }

    public void deliverAttack()
    {
        playerObject.GetComponent<Player>().GetHit(attackDamage);
    }

}//end of class
