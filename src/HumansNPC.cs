/*
 * Steers a human NPC's RAIN AI the same way FarmNPC does, but with a fixed Speed of 5. It picks
 * random targets from the same AnimalRunningPoints list and picks again on touching an
 * AnimalMovingPoints trigger.
 */
using UnityEngine;

public class HumansNPC : MonoBehaviour {

	[HideInInspector]
	public Refrences obj;
	public RAIN.Core.AIRig rig;
	public Animator anim;
	private int index;
	private int length;
	[HideInInspector]
	public bool PlayerTrigger;
	void Awake () {
		obj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
		if(!rig) {
			rig = GetComponentInChildren<RAIN.Core.AIRig>();
		}
		if(!anim) {
			anim = GetComponent<Animator> ();
		}
	}
	void Start () {
		length = obj.AnimalRunningPoints.Length;
		rig.AI.WorkingMemory.SetItem<float>("Speed",5);
	}
	public void NextPoint() {
		// Random.Range excludes its upper bound, so with a non-empty list the index stays inside
		// the array.
		index = Random.Range(0,length);
		rig.AI.WorkingMemory.SetItem<GameObject>("Target",obj.AnimalRunningPoints[index]);

	}
	void OnTriggerEnter(Collider Collide)
	{
		if(Collide.CompareTag("AnimalMovingPoints")) {
			NextPoint();
		}
	}
}
