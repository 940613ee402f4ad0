/*
 * Fires a gunshot only during GAMEPLAY and only when an effect is assigned. It takes 0.01 off the
 * player's health through the Hud, plays the shot sound, and restarts the particle effect after a
 * random delay of 0.1 to 0.5 seconds.
 */
using UnityEngine;
using System.Collections;
using CielaSpike;

public class GunController : MonoBehaviour
{
	public ParticleSystem gunShotEffect;

	float timer;


	public void PlayGunShotEffect()
	{
      if (gunShotEffect && SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{

            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().reduceHealth(0.01f);

            SingeltonBase<SoundManager>.Instance.PlayGunShot();
	    	timer = Random.Range (0.1f, 0.5f);
	    	StartCoroutine (PlayGunEffect (timer));
		}
	}


	IEnumerator PlayGunEffect(float timer)
	{
		yield return new WaitForSeconds (timer);
		gunShotEffect.Stop ();
		gunShotEffect.Play ();
	}

}
