/*
 * Counts down 2.5 seconds of frame time once ParentNull is set, then clears the flag and destroys
 * this object if Variables.currentMissionCount is positive.
 */
using UnityEngine;

public class DeAttachParent : MonoBehaviour {

    [HideInInspector]
    public bool ParentNull;
    float timer;

	// Use this for initialization
	void Awake () {

        ParentNull = false;
        timer = 2.5f;
	
	}
	
	// Update is called once per frame
	void Update () {

        if (ParentNull)
        {
            timer -= Time.deltaTime;
            // The timer is never reset, so setting ParentNull again expires on the next frame.
            if(timer < 0.0f)
            {
                ParentNull = false;
                if (Variables.currentMissionCount > 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }


	}
}
