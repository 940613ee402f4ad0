/*
 * Points a hint arrow at the object that the current area and challenge ask for. Start caches the
 * tagged arrow, hides its first child's renderer, and looks up the player. EnableHintArrow rescans
 * the scene, picks a target, marks Variables.hintActive and shows the arrow. HideArrow clears the
 * flag and hides the arrow again. While the arrow is shown, LateUpdate turns it toward the target
 * every frame, and UpdateArrowTarget can switch the target to a tagged creature in certain later
 * areas.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ArrowDirectionController : MonoBehaviour
{
	private GameObject arrow;
	private GameObject[] allObjects;
	/// <summary>
	/// Keyed by distance from the player, so the sorted first entry is the nearest match.
	/// </summary>
	private SortedDictionary<float, GameObject> targets;
	private GameObject currTarget;
	private MeshRenderer arrowRend;
	private GameObject player;
	
	// Use this for initialization
	void Start ()
	{
		arrow = GameObject.FindWithTag("AlignedArrow");
		if(arrow != null) {
    		arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
    		arrowRend.enabled = false;
    	}
		
		targets = new SortedDictionary<float, GameObject>();
		
		allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		player = GameObject.FindWithTag("Player");
    }
    
    void LateUpdate(){
    	// Runs after every Update, so the arrow aims at where the target ended up this frame; it
    	// does nothing while the arrow is hidden or has no target.
    	if(arrow != null && arrowRend.enabled && currTarget != null) {
			// hint arrow transform
	        Vector3 lookPos = currTarget.transform.position;
			arrow.transform.LookAt(lookPos);
		}
    }
    
    public void EnableHintArrow() {
    	if(arrow == null) {
    		arrow = GameObject.FindWithTag("AlignedArrow");
    		arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
    	}
    	
    	if(player == null) {
    		player = GameObject.FindWithTag("Player");
    	}
    	
    	Variables.hintActive = true;
        allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        
        if(isFetchingQuest()) {
	        // Cleared so that distances from an earlier hint don't compete with this scan.
	        targets.Clear();
	        foreach (GameObject obj in allObjects)
	        {
	           if (obj != null)
	           {
	               // Fetching quests match the exact name only; with copies 4, 9 and 12 units
	               // away, key 4 sorts first and becomes the target.
	               if (obj.name.Equals(Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID]))
	               {
	                   targets.Add(Vector3.Distance(player.transform.position, obj.transform.position), obj);
	               }
	           }
	        }
	        
	        // If nothing matched, currTarget keeps whatever it held before.
	        if(targets != null && targets.Count > 0) {
	        	currTarget = targets.First().Value;
	        }
	    }
	    else {
	    	foreach(GameObject obj in allObjects)
	    	{
	    		if(obj != null)
	    		{
		    		// Unity names instantiated copies with a "(Clone)" suffix, so both forms are
		    		// accepted; the first hit in scan order wins, not the nearest.
		    		string nameByTag = Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID];
		    		string nameByTagClone = nameByTag + "(Clone)";
		    		if(obj.name.Equals(nameByTag)
		    		|| obj.name.Equals(nameByTagClone)) {
		    			currTarget = obj;
		    			break;
		    		}
		    	}
	    	}
	    }
        
        // A target with both controllers only gets the GoAndGetItemsController sparkle.
        // With no target found or kept, the arrow is shown without a sparkle and aims nowhere.
        if(currTarget != null && currTarget.GetComponent<GoAndGetItemsController>() != null) {
        	currTarget.GetComponent<GoAndGetItemsController>().showSparkleEffect();
        }
        else if(currTarget != null && currTarget.GetComponent<AskItemController>() != null) {
        	currTarget.GetComponent<AskItemController>().showSparkleEffect();
        }
        
    	// Relies on arrowRend having been set, either by Start or by the lookup at the top of this
    	// method.
    	arrowRend.enabled = true;
    }
    
    public void HideArrow() {
    	if(arrow == null) {
    		arrow = GameObject.FindWithTag("AlignedArrow");
    		arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
    	}
    	
    	Variables.hintActive = false;
    	arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
    	arrowRend.enabled = false;
    }
    
    public void UpdateArrowTarget()
    {
    	// Area and challenge pairs not listed leave currTarget unchanged; if no object has the
    	// tag, the target becomes null and LateUpdate stops turning the arrow.
    	if(Variables.areaID == 4 && Variables.selectedChallengeID == 0)
			currTarget = GameObject.FindGameObjectWithTag("SinkBoatExclamationMark");
    	else if(Variables.areaID == 5 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 3)
    		currTarget = GameObject.FindGameObjectWithTag("Dolphin");
    	else if(Variables.areaID == 6 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 2)
    		currTarget = GameObject.FindGameObjectWithTag("Octopus");
    	else if(Variables.areaID == 7 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 2)
    		currTarget = GameObject.FindGameObjectWithTag("Turtle");
    	else if(Variables.areaID == 8 && Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 1)
    		currTarget = GameObject.FindGameObjectWithTag("RedSeaDragon");
    }
    
    private bool isFetchingQuest()
    {
    	// && binds tighter than ||: area 2 with challenge 3 gives true, area 5 with challenge 4
    	// gives true, and area 5 with challenge 2 gives false.
    	return Variables.areaID >= 0 && Variables.areaID <= 3
    		&& Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 4
    	|| Variables.areaID == 5 && Variables.selectedChallengeID == 4;    	
    }
}
