using UnityEngine;

/// <summary>
/// Drives an NPC's Animator. Animators of far NPCs stay off until NPCManager turns them on.
/// </summary>
public class NPCAnimation
{
	private Animator npcAnim;

	public NPCAnimation(Animator animator)
	{
		npcAnim = animator;
	}

	public void turnOnAnimator()
	{
		if (npcAnim)
		{
			npcAnim.enabled = true;
		}
	}
}
