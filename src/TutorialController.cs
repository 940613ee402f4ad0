using UnityEngine;

public class TutorialController : MonoBehaviour {
    private GameObject tutorialPopUps;

    public GameObject tutorial;


    // Use this for initialization
    void Start () {
        checkForTutorialEnd();
        if (!UserPrefs.tutorialDone) {
            // The first popup advances by itself after 8 s if it is not clicked.
            Invoke ("onClick", 8f);
        }
    }

    /// <summary>
    /// Buttons OnClick Action, print nex tutorial message popup
    /// </summary>
    public void onClick()
    {
        // Clears the pending timer so a click and a timer never both advance the same popup.
        CancelInvoke();
        nextTutorial ();
        Invoke ("nextTutorial", 6f);
    }

    /// <summary>
    /// this is called by the last popup 
    /// </summary>
    public void destroyGameObject()
    {
        CancelInvoke ();
        Destroy (gameObject);
    }

    /// <summary>
    /// this function is call to switch to a next popup with the attack tutorial, is called when the player drop the attack on the first enemy
    /// </summary>
    public void onAttackTutorialClick()
    {
        Invoke("nextTutorial", 7f);
    }

    private void nextTutorial()
    {
        //set the current message tutorial
        int index = UserPrefs.tutorialLevel -1;
        tutorialPopUps.transform.GetChild (index).gameObject.SetActive (false);
        //switch to the next tutorial message
        UserPrefs.tutorialLevel++;

        // Level 3 or above ends the tutorial: child 2 is the final popup, shown for 4 s before
        // this object is destroyed.
        if (UserPrefs.tutorialLevel >= 3) {
            UserPrefs.tutorialDone = true;
            UserPrefs.Save ();
            //this is the last tutorial message
            tutorialPopUps.transform.GetChild (2).gameObject.SetActive (true);
            CancelInvoke ();
            Invoke ("destroyGameObject", 4.0f);
        } else {
            index = UserPrefs.tutorialLevel - 1;
            tutorialPopUps.transform.GetChild (index).gameObject.SetActive (true);
        }

        UserPrefs.Save ();
    }

    private void startTutorial(){
        for(int iCounter =0; iCounter < tutorialPopUps.transform.childCount; iCounter++)
        {
            if (iCounter == (UserPrefs.tutorialLevel - 1))
            {
                tutorialPopUps.transform.GetChild (iCounter).gameObject.SetActive (true);
            } else {
                tutorialPopUps.transform.GetChild (iCounter).gameObject.SetActive (false);
            }
        }
    }

    private void checkForTutorialEnd(){
        if (UserPrefs.tutorialDone) {
            gameObject.SetActive (false);
        } else {
            // Popups are taken from the tutorial field of the object tagged TutorialController,
            // which need not be this instance.
            tutorialPopUps = GameObject.FindWithTag ("TutorialController").GetComponent<TutorialController> ().tutorial.transform.Find ("TutorialPopUps").gameObject;
            startTutorial ();
        }
    }
		
}
