/*
 * Makes lightning flashes: every 10 seconds, starting after 1 second, the flag is on for 0.5
 * seconds. Update raises the light toward 1.9 while the flag is on and lowers it toward 1 after
 * that.
 */
using UnityEngine;

public class ThunderIntensity : MonoBehaviour {

    public Light directional_light;
    private bool intensity;
    private float upperLimit = 1.9f;
    private float lowerLimit = 1f;
    private float speed = 10f;

    // Use this for initialization
    void Start () {
        InvokeRepeating("showIntensity", 1.0f, 10.0f);
    }
	
    // Update is called once per frame
    void Update()
    {
        if (intensity)
        {
            if (directional_light.intensity < upperLimit)
            {
                // At 60 fps each step adds about 0.17, so going from 1 to 1.9 takes about 6
                // frames. The last step can go past the limit by up to one step.
                directional_light.intensity += Time.deltaTime * speed;
            }
        }else{
            if (directional_light.intensity > lowerLimit)
            {
                directional_light.intensity -= Time.deltaTime * speed;
            }
        }
    }

    private void showIntensity(){
        intensity = true;
        Invoke("setIntensityFalse", 0.5f);
    }

    private void setIntensityFalse(){
        intensity = false;
    }
}
