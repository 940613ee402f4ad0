/*
 * Pulses a CanvasGroup's alpha between about 0.2 and 0.8 while startFade is true, and holds it at
 * zero otherwise; fadeout picks the direction each frame.
 */
using UnityEngine;

public class FeedPlayerController : MonoBehaviour {

    private CanvasGroup canvas_group;
    /// <summary>
    /// Alpha change per second: one 0.2-to-0.8 sweep takes about 0.6 / 0.8 = 0.75 seconds.
    /// </summary>
    float fadeFactor = 0.8f;
    private bool fadein,fadeout;
    public bool startFade;
    // Use this for initialization
    void Start () {
        canvas_group = GetComponent<CanvasGroup>();
        fadein = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (startFade)
        {
            if (fadeout)
            {
                canvas_group.alpha -= Time.deltaTime * fadeFactor;
                fadein = false;
                // Dropping below 0.2 switches to fading in from the next frame.
                if (canvas_group.alpha < 0.2f)
                {
                    fadein = true;
                    fadeout = false;

                }
            }
            else
            {
                canvas_group.alpha += Time.deltaTime * fadeFactor;
                fadeout = false;
                if (canvas_group.alpha > 0.8f)
                {
                    fadeout = true;
                    fadein = false;

                }
            }
        }
        else
        {
            canvas_group.alpha = 0;
        }
    }
}
