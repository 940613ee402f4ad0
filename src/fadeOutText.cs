using UnityEngine;
using UnityEngine.UI;
public class fadeOutText: MonoBehaviour {

	bool fadeIn;

	bool fadeOut;

	float fadeSpeed = .01f;

	float maxAlpha = 1f;

	float minAlpha = 0f;

	Color color;

	void Awake()

	{

		// Works on a copy of the material colour; changes only show when Update writes it back.
		color = GetComponent<Renderer>().material.color;

	}

		
	void Start () {
		fadeOut = true;
		
	}
	
	// Update is called once per frame
	void Update () {

		// Fades one step a frame while fadeOut is set, until alpha reaches minAlpha.
		if(fadeOut && color.a > minAlpha)
		{
			FadeOut();
		}
		GetComponent<Renderer>().material.color = color;

	}
	void FadeOut()

	{

		// Each call lowers alpha by 0.01, so full opacity needs 100 calls to reach zero.
		color.a -= fadeSpeed;

		
	}
}
