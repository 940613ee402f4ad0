using UnityEngine;

/// <summary>
/// A creature of the scene. NPCManager marks the ones near the player active at level start and turns
/// on their animator.
/// </summary>
public class NPC : MonoBehaviour
{
	public bool isActive;

	public void setActiveStatus(bool status)
	{
		isActive = status;
	}

	// The Animator may sit on this object or on a child (the model).
	public NPCAnimation getNPCAnimation()
	{
		return new NPCAnimation(GetComponentInChildren<Animator>());
	}
}
