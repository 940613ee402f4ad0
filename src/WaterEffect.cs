/*
 * When the Player hits this object, it spawns a SteamSpray at the SprayPos child, which is removed
 * for five seconds.
 */
using UnityEngine;

public class WaterEffect : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.tag == "Player") 
		{
			if (transform.Find ("SprayPos") != null) {
				GameObject waterSprayBase = (GameObject)(Instantiate (Resources.Load("SteamSpray"), transform.Find("SprayPos").position, Quaternion.identity));
				// Removing SprayPos makes later hits find nothing, so the spray plays once.
				Destroy(transform.Find ("SprayPos").gameObject);
				Destroy (waterSprayBase, 5.0f);
			}

		}
	}
}
