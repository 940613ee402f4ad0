/*
 * Filename: PlayerAnimation.cs
 * Class to instantiate animation(animator) for player
 */
using UnityEngine;


/* The animation for Player will cover :
 * 1. animator walk speed, run speed
 * 2. attacks
 */
public class PlayerAnimation
{
    /// <summary>
    /// Drives a single Animator only through bool parameters. Each state method sets its own bool
    /// and clears some others. The names are case-sensitive and must match the controller's
    /// parameters.
    /// </summary>
    private Animator playerAnim;
    
    // This class takes in as paramter, the animator that it will set animation to
    public PlayerAnimation(Animator animator)
    {
        playerAnim = animator;
    }

    // Check the current animation that is being played.
    // Basically checks if the animation boolean is set true?
    public bool CurrentAnimationEquals(string animationState)
    {
        // Reports whether the bool is set, not whether the state is playing. A bool stays set
        // until some method clears it.
        return playerAnim.GetBool(animationState);
    }


    public float CurrentAnimationBlendEquals(string animationState)
    {
        return playerAnim.GetFloat(animationState);
    }

    // Idle snimation, when player is doing nothing
    public void IdleAnimation()
    {
        // Leaves BiteHigh and BiteLow untouched. NavigatePlayer calls this only when neither is
        // set.
        playerAnim.SetBool("Idle", true);
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Run", false);
        playerAnim.SetBool("GetHit", false);
        playerAnim.SetBool("Swim", false);
    }

    // Run animation, when player is running 
    public void RunAnimation()
    {
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("Run", true);
        playerAnim.SetBool("GetHit", false);
        playerAnim.SetBool("BiteHigh", false);
        playerAnim.SetBool("BiteLow", false);
        playerAnim.SetBool("Death", false);
        playerAnim.SetBool("Swim", false);

    }

    // Walk animation, when player is walking
    public void WalkAnimation()
    {
        playerAnim.SetBool("Walk", true);
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("Run", false);
        playerAnim.SetBool("GetHit", false);
        playerAnim.SetBool("BiteHigh",false);
        playerAnim.SetBool("BiteLow",false);
        playerAnim.SetBool("Swim", false);
    }

    // Swim animation, when player is swimming
    public void SwimAnimation()
    {
        // Leaves Idle, GetHit and the attack bools as they were.
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Run", false);
        playerAnim.SetBool("Swim", true);
    }

    // high bite attack
    public void BiteHighAnimation()
    {
       
        // Only the locomotion bools are cleared, so another attack bool that is still set stays
        // set alongside this one.
        playerAnim.SetBool("BiteHigh", true);
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Run", false);
       

    }


    // down attack 1
    public void BiteLowAnimation()
    {
       
        playerAnim.SetBool("BiteLow", true);
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Run", false);


    }

    // down attack 2
    public void CoilAnimnation()
    {

        playerAnim.SetBool("Coil", true);
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("BiteLow", false);
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Run", false);

    }

    // running hit
    public void RunningHumanAttackAnimnation()
    {

        playerAnim.SetBool("RunHumanAttack", true);
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("BiteLow", false);
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Run", false);

    }

    // gethit
    public void GetHitAnimation()
    {
        playerAnim.SetBool("GetHit", true);
    }

    public void DeathAnimation()
    {
        playerAnim.SetBool("Death", true);
        playerAnim.SetBool("Coil", false);
        playerAnim.SetBool("Idle", false);
        playerAnim.SetBool("BiteLow", false);
        playerAnim.SetBool("Walk", false);
        playerAnim.SetBool("Run", false);

    }
}
