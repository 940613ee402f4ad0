/*
 * Holds an NPC's health in an NPCHealth object and runs the NPC's death sequence. getHit lowers
 * health and shows the HUD enemy bar. The killing hit then uses the NPC's tag to pick the
 * death-animation delay and where the body goes. It also updates the kill count. In career mode, a
 * kill that matches the level type lowers the remaining mission count and calls LevelComplete at
 * zero. In free mode, it raises the kill count and schedules a replacement. PositionReset then
 * anchors human NPCs near the player, or untags animals and removes them later. Many steps run
 * through Invoke by method name, so those method names must not change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
	//Private Variables
	private NPCHealth npcHealth;
	private EventHandler eventHandler;
	private GameObject bloodEffect;
	private Animator NPCAnim;
	private GameObject bloodCloud;
	private Refrences RefrencesObj;
	//Public Variables
	public int health;
	/// <summary>
	/// Collected once in Start. Used to switch off every box collider before destruction and to
	/// resize the running human's solid collider.
	/// </summary>
	BoxCollider[] AllColliders;

	GameObject player;
	/// <summary>
	/// Distance in world units. If the player is farther than this when a hit's delay ends, the
	/// health bar is hidden.
	/// </summary>
	float visibleRange = 7;

	void Start()
	{
		AllColliders = GetComponents<BoxCollider>();
		eventHandler = GameObject.FindGameObjectWithTag("Hud").GetComponent<EventHandler>();
		bloodEffect = (GameObject)Resources.Load("Effects/BloodSplat");
		NPCAnim = GetComponent<Animator>();
		bloodCloud = (GameObject)Resources.Load("Effects/BloodCloud");
		// The inspector value `health` is read only here, so changing it after Start does not
		// affect this NPC's health.
		npcHealth = new NPCHealth(health);

		player = GameObject.FindGameObjectWithTag("Player");
		// In free mode, each enemy's Start zeroes the mission counter. Only the career-mode branch
		// below reads it.
		if(Constants.currentModeType == Constants.ModeType.FREEMODE)
		{
			//set count 
			Variables.currentMissionCount = 0;
		}
		RefrencesObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
		
	}

	public void getHit(int damage)
	{

		// Hits on an NPC that is already dead are ignored, so the death sequence runs once.
		if (!npcHealth.getDeathStatus())
		{
			npcHealth.reduceHealth(damage);
			eventHandler.showEnemyHealthBar();
			eventHandler.setEnemyHealth(npcHealth.getCurrentHealth(), npcHealth.getTotalHealth());
			// Each hit starts its own timer. Three seconds later, that timer hides the bar only if
			// the player is then beyond visibleRange.
			StartCoroutine(hideHealthBar());

			// Death status is checked again after the damage, so only the killing hit goes into
			// this block.
			if (npcHealth.getDeathStatus())
			{
				if (this.tag.Equals("RunningHuman") || this.tag.Equals("AxeMan") || this.tag.Equals("FisherMan") || this.tag.Equals("Hunter"))
				{
					GameManager.Instance.ChangeState(GameManager.SoundState.PREYDEATHSOUND);
				}
				eventHandler.hideEnemyHealthBar();
				if (transform.CompareTag("AxeMan")||transform.CompareTag("FisherMan")||transform.CompareTag("Hunter"))
				{
					Invoke("PlayNPCDeathAnimation", 0.2f);
					
					// The body moves to a child of the player named
					// "AxemanFisherManAndHunterPosition". It is parented to an anchor 0.3 seconds
					// later by ResetAxemanAndFisherManPosition.
					transform.position=RefrencesObj.Player.transform.FindChild("AxemanFisherManAndHunterPosition").transform.position;
					if(transform.CompareTag("AxeMan"))
						GetComponentInChildren<AxemanAttackTrigger>().UnderAttack=false;
				}
				else if (transform.CompareTag("RunningHuman"))
				{
					Invoke("PlayNPCDeathAnimation", 0.1f);
					transform.position=RefrencesObj.NPCPosotionAfterAttack2.transform.position;
				}
				else
				{
					Invoke("PlayNPCDeathAnimation", 0f);
				
				}
				// Turns off the RAIN AIRig found in the children, if there is one, so its AI no
				// longer drives the dead NPC.
				if(GetComponentInChildren<RAIN.Core.AIRig>())
					GetComponentInChildren<RAIN.Core.AIRig>().enabled=false;
				if (Constants.currentModeType == Constants.ModeType.CAREERMODE)
				{
					// The NPC's tag must match the current level type. Note that LION_KILLING
					// pairs with the tag "Loin".
					if ((Constants.currentLevelType == Constants.LevelType.AXEMAN_KILLING && this.tag.Equals("AxeMan"))
					    || (Constants.currentLevelType == Constants.LevelType.FISHERMAN_KILLING && this.tag.Equals("FisherMan"))
					    || (Constants.currentLevelType == Constants.LevelType.RUNNING_HUMAN_KILLING && this.tag.Equals("RunningHuman"))
					    || (Constants.currentLevelType == Constants.LevelType.WOLF_KILLING && this.tag.Equals("Wolf"))
					    || (Constants.currentLevelType == Constants.LevelType.DEER_KILLING && this.tag.Equals("Deer"))
					    || (Constants.currentLevelType == Constants.LevelType.CROCODILE_KILLING && this.tag.Equals("Crocodile"))
					    || (Constants.currentLevelType == Constants.LevelType.BEAR_KILLING && this.tag.Equals("Bear"))
					    || (Constants.currentLevelType == Constants.LevelType.HUNTERMAN_KILLING && this.tag.Equals("Hunter"))
					    || (Constants.currentLevelType == Constants.LevelType.BUFFALO_KILLING && this.tag.Equals("Buffalo"))
					    || (Constants.currentLevelType == Constants.LevelType.GOAT_KILLING && this.tag.Equals("Goat"))
					    || (Constants.currentLevelType == Constants.LevelType.COW_KILLING && this.tag.Equals("Cow"))
					    || (Constants.currentLevelType == Constants.LevelType.LION_KILLING && this.tag.Equals("Loin")))
					{
						// Example: with a mission count of 3, three matching kills step it to 2, 1
						// and then 0, and the last kill calls LevelComplete. killCount mirrors the
						// remaining count.
						Variables.currentMissionCount--;
                        Variables.killCount = Variables.currentMissionCount;
						GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetKillCount();

						if (Variables.currentMissionCount <= 0)
						{
                            Variables.killCount = 0;
                            Camera.main.GetComponent<GameOverManager>().LevelComplete();
						}
					}
                  
				}
				else if(Constants.currentModeType==Constants.ModeType.FREEMODE)
				{
					Variables.killCount++;
					GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetKillCount();
					eventHandler.updateHealthBar();
					// One second later, Refrences.InstantiateOnDeath is asked for a replacement,
					// using this object's name.
					Invoke("ReInstantiateInFreeMode", 1f);
				}


				// Runs at once, while the death animation waits its 0 to 0.2 second Invoke delay.
				PositionReset();

			}
		}
	}
	/// <summary>
	/// Waits half a second, spawns "LimbedModel" at the same pose, then destroys this object.
	/// Destroying the object also ends the coroutine.
	/// </summary>
	IEnumerator showLimedModel()
	{
		yield return new WaitForSeconds(0.5f);
		Instantiate(Resources.Load("LimbedModel"), transform.position, transform.rotation);
		
		Destroy(this.gameObject);
		yield return null;
	}

	public void ShowBloodCloud()
	{
		StartCoroutine(showLimedModel());
		Instantiate(bloodCloud, transform.position, Quaternion.identity);
	}
	public int getCurrentHealth()
	{
		return npcHealth.getCurrentHealth();
	}
	void ReInstantiateInFreeMode()
	{
		RefrencesObj.InstantiateOnDeath(this.gameObject.name);
	}
	public void ShowBlood()
	{
		
		// Puts the global time scale back to 1 and detaches from any parent, so the splat spawns
		// at the NPC's world position.
		Time.timeScale = 1;
		transform.parent = null;
		Instantiate(bloodEffect, transform.position,Quaternion.identity);
		
	}
	
    void PositionReset()
	{
		if(transform.CompareTag("AxeMan")||transform.CompareTag("FisherMan")||transform.CompareTag("Hunter"))
		{
			Invoke("ResetAxemanAndFisherManPosition", 0.3f);
		
		}
		else if (transform.CompareTag("RunningHuman"))
		{
			GetComponent<Rigidbody>().isKinematic = true;
			transform.parent=RefrencesObj.Player.GetComponent<PlayerIsOnLandOrWater>().RunningManPOsitionAfterAttack;
			// The body sits 58 units below the RunningManPOsitionAfterAttack anchor and follows it
			// as a child, with kinematic physics so it does not fall.
			transform.localPosition=new Vector3(0,-58,0);
			transform.localRotation=Quaternion.Euler(0,0,0);
		}
		else if (transform.CompareTag("Deer") || transform.CompareTag("Buffalo") 
		         || transform.CompareTag("Goat") || transform.CompareTag("Cow"))
		{
			// Once untagged, this object fails every CompareTag branch in this class, and lookups
			// by tag no longer find it.
			transform.tag = "Untagged";
			transform.position = RefrencesObj.NPCPosotionAfterAttack2.transform.position;
			// The timeline from death: blood at 1 second, colliders off at 10 seconds, object
			// destroyed at 15 seconds.
			Invoke("DisbaleColliderAndDestroy", 10f);
			Invoke("ShowBlood",1f);
		
		}
		else if (transform.CompareTag("Loin") || transform.CompareTag("Wolf") || transform.CompareTag("Crocodile") || transform.CompareTag("Bear"))
		{
			transform.tag = "Untagged";
			Invoke("DisbaleColliderAndDestroy", 10f);
			Invoke("ShowBlood",1f);
		
		}
	}

	void DisbaleColliderAndDestroy()
	{
		for (int i = 0; i < AllColliders.Length; i++)
		{
			AllColliders[i].enabled = false;
		}
		Destroy(this.gameObject, 5f);
		
	}

	void PlayNPCDeathAnimation()
	{
		NPCAnim.SetBool("Death", true);
		
	}
	/// <summary>
	/// Runs 0.3 seconds after an AxeMan, FisherMan or Hunter dies. FisherMan gets its own offset,
	/// and the others share one. All of them are rotated 270 degrees about z under
	/// NPCPosotionAfterAttack.
	/// </summary>
	void ResetAxemanAndFisherManPosition()
	{
		GetComponent<Rigidbody>().isKinematic=true;
		if (transform.CompareTag("FisherMan"))
		{
			transform.parent=RefrencesObj.NPCPosotionAfterAttack.transform;
			transform.localPosition=new Vector3(-0.408f,-0.106f,-0.111f);
			transform.localRotation=Quaternion.Euler(0,0,270);
		}
		else
		{
			transform.parent=RefrencesObj.NPCPosotionAfterAttack.transform;
		transform.localPosition=new Vector3(0,-0.39f,0);
		transform.localRotation=Quaternion.Euler(0,0,270);
		}
	}

	/// <summary>
	/// Only acts on a RunningHuman. It frees the body from its anchor, turns physics back on and
	/// pushes it along its negative local right with a force of 2000. The body is destroyed five
	/// seconds later.
	/// </summary>
	public void DeattachRunnigManAndAddForce()
	{
		if (transform.CompareTag("RunningHuman"))
		{
			GetComponent<Rigidbody>().isKinematic=false;
			transform.parent=null;
			GetComponent<Rigidbody>().AddForce(transform.right*-2000);
			for (int i = 0; i < AllColliders.Length; i++)
			{  
				if(!AllColliders[i].isTrigger)
				{
					AllColliders[i].size=new Vector3(0.6270723f,0.3742287f,0.4266873f);
					AllColliders[i].center=new Vector3(-0.03213476f,1.115902f,0.0743468f);
					// Stops after the first non-trigger collider, so trigger colliders keep their
					// shape.
					break;
				}
			}
			Destroy(this.gameObject,5f);
		}
	}


	/// <summary>
	/// The 3-second wait lets the bar stay visible briefly after each hit.
	/// </summary>
	IEnumerator hideHealthBar()
	{
		yield return new WaitForSeconds(3.0f);
		if (Vector3.Distance(transform.position, player.transform.position) > visibleRange)
		{
			eventHandler.hideEnemyHealthBar();
		}

		yield return null;
	}

} //end of class
