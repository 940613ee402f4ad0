/*
 * Steers a farm animal's RAIN AI by writing Speed and Target into its working memory. Target is a
 * random entry of the manager's AnimalRunningPoints. A new one is picked when the animal touches
 * an AnimalMovingPoints trigger or a child trigger calls NextPoint.
 */
using UnityEngine;

public class FarmNPC : MonoBehaviour {

	[HideInInspector]
	public Refrences obj;
	public RAIN.Core.AIRig rig;
	public Animator anim;
	private int index;
	private int length;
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
		AssignValues();
	}
	public void NextPoint() {
		// The upper bound is exclusive, so with 5 points index runs from 0 to 4.
		index = Random.Range(0,length);
		rig.AI.WorkingMemory.SetItem<GameObject>("Target",obj.AnimalRunningPoints[index]);

	}
	void AssignValues() {
		// The name match is case-sensitive and the first matching branch wins; a name matching
		// none leaves Speed unset.
		if(gameObject.name.Contains("Deer")) {
			rig.AI.WorkingMemory.SetItem<float>("Speed",8);
		}
		else if(gameObject.name.Contains("COW")) {
			rig.AI.WorkingMemory.SetItem<float>("Speed",5);
		}
		else if(gameObject.name.Contains("Buffalo")) {
			rig.AI.WorkingMemory.SetItem<float>("Speed",5);
		}
		else if(gameObject.name.Contains("Goat")) {
			rig.AI.WorkingMemory.SetItem<float>("Speed",5);
		}
	}
	void OnTriggerEnter(Collider Collide)
	{
		if(Collide.CompareTag("AnimalMovingPoints")) {
			NextPoint();
		}
	}
}
