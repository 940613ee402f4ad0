/*
 * Holds the shared references of a wild animal: the Refrences manager, an AIRig and an Animator.
 * When none is set in the inspector, it falls back to a child rig and its own animator. Half a
 * second after Start it writes the player into the AI working memory as Target, along with a Speed
 * chosen by name.
 */
using UnityEngine;
using RAIN.Core;

public class WildNPC : MonoBehaviour
{


	[HideInInspector]
	public Refrences obj;
    public AIRig rig;
   public Animator anim;

	[HideInInspector]
    public bool PlayerTrigger;
	// Use this for initialization
	void Awake () {
		obj = GameObject.FindWithTag ("Manager").GetComponent<Refrences> ();
        if (!rig)
        {
            rig = GetComponentInChildren<AIRig>();
        }
        if (!anim)
        {
            anim = GetComponent<Animator>();
        }
		anim.SetBool ("Idle", true);


	}

	void Start()
	{
		Invoke ("AssignValues", 0.5f);



	}

	void AssignValues()
	{

		rig.AI.WorkingMemory.SetItem<GameObject>("Target", obj.Player);
		// Matches a substring of the name: Crocodile gets 9, Loin 6, and Bear and Wolf 5. Other
		// names get no Speed here.
		if (this.gameObject.name.Contains ("Bear")) {
			rig.AI.WorkingMemory.SetItem<float> ("Speed", 5.0f);
		} else if (this.gameObject.name.Contains ("Loin")) {
			rig.AI.WorkingMemory.SetItem<float> ("Speed", 6.0f);
		} else if (this.gameObject.name.Contains ("Wolf")) {
			rig.AI.WorkingMemory.SetItem<float> ("Speed", 5.0f);
		} else if (this.gameObject.name.Contains ("Crocodile")) {
			rig.AI.WorkingMemory.SetItem<float> ("Speed", 9.0f);
		}

	}

	void OnTriggerEnter(Collider collide)
	{
		if (collide.CompareTag("Player"))
		{
			PlayerTrigger = true;
		}
	}

}
