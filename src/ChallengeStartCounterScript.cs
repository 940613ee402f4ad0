/*
 * Plays a four-step countdown over the first four children and then starts the area's location
 * challenge. Each NextNo call hides the current item, shows and animates the next one, and
 * schedules itself again after 1.5 seconds. The challenge therefore starts about 6 seconds after
 * Start, and the joystick stays hidden until then.
 */
using UnityEngine;

using CielaSpike;

public class ChallengeStartCounterScript : MonoBehaviour
{

    Animator counterAnimator;
    CanvasGroup counterCG;
    int turn = 0;
    GameObject joyStick;

    GameObject[] items = new GameObject[4];

    void Start()
    {

        items[0] = this.gameObject.transform.GetChild(0).gameObject;
        items[1] = this.gameObject.transform.GetChild(1).gameObject;
        items[2] = this.gameObject.transform.GetChild(2).gameObject;
        items[3] = this.gameObject.transform.GetChild(3).gameObject;

        counterAnimator = items[0].GetComponent<Animator>();
        counterAnimator.SetBool("animate", true);
        Invoke("NextNo", 1.5f);
        // FindWithTag only finds active objects, so the joystick is found and kept before it is
        // hidden. StartChallenge needs this reference to show it again.
        joyStick = GameObject.FindWithTag("Joystick");
        joyStick.SetActive(false);
    }

    void NextNo()
    {
        counterAnimator.SetBool("animate", false);
        counterCG = items[turn].GetComponent<CanvasGroup>();
        counterCG.alpha = 0;
        turn = turn + 1;

        if (turn < 4)
        {
            counterCG = items[turn].GetComponent<CanvasGroup>();
            counterCG.alpha = 1;
            counterAnimator = items[turn].GetComponent<Animator>();
            counterAnimator.SetBool("animate", true);
            Invoke("NextNo", 1.5f);
        }
        else
        {
            StartChallenge();
        }
    }

    void StartChallenge()
    {
        joyStick.SetActive(true);
        SingletonForScripts<ChallengeManager>.Instance.startLocationChallenge(Variables.areaID);
        Destroy(this.gameObject);
    }
}
