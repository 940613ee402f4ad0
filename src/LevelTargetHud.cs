/*
 * Shows the current level's target description, typing it one character at a time, and closes the
 * preview when its button is pressed. Awake picks the text from Constants.LevelDescriptions by
 * UserPrefs.currentLevel. It also finds the preview root, the Refrences manager and, while the
 * tutorial is unfinished, the tutorial object. onBtnClick restores time after the preview froze
 * it, shows the HUD, and opens the tutorial if it is still due.
 */
using UnityEngine;
using UnityEngine.UI;

using CielaSpike;



public class LevelTargetHud : MonoBehaviour
{





	GameObject cameraPreview;

	GameObject Tutorial;
  


	public Text TargetText;
		string TypingText;
    char[] TypingCharacters;
	int typingIndex = 0;
    float timer = 0;
	
    

	Refrences refrencesObj;
			
	void Awake()
	{
		if(!UserPrefs.tutorialDone){
			// Taken only while tutorialDone is false, so that onBtnClick can activate it. When the
			// tutorial is done this stays null, and onBtnClick never touches it.
			Tutorial = GameObject.FindWithTag ("TutorialController").GetComponent<TutorialController> ().tutorial;
		}



        
		typingIndex = 0;

		LevelDescriptionPerLevel ();

		cameraPreview = GameObject.Find ("Camera Previews");
		refrencesObj = GameObject.FindWithTag ("Manager").GetComponent<Refrences> ();
	}
	
	public void onBtnClick ()
	{
		Destroy (cameraPreview);
		Destroy (gameObject);
		// Destroy is deferred to the end of the frame, so the lines after it still run. timeScale
		// goes back to 1 here after the preview set it to 0.
		Time.timeScale = 1;
		refrencesObj.ShowHud (true);

		if (!UserPrefs.tutorialDone) {
			Tutorial.SetActive (true);
		}

	}

    private void LevelDescriptionPerLevel()
    {
		AssignTargetTextVariable ();


        TargetText.text = string.Empty;
        // currentLevel must be 0–17, the only values AssignTargetTextVariable maps; for any other
        // value TypingText holds no text here.
        TypingCharacters = TypingText.ToCharArray();
        timer = Time.realtimeSinceStartup + 0.3f;

    }

    /// <summary>
    /// Adds one character once 0.3 seconds of real time have passed since the panel woke or since
    /// the last character, so a slow frame only delays the typing.
    /// </summary>
    void Update()
    {
        // Real time is used because the preview sets Time.timeScale to 0 while this panel is up,
        // which would stall scaled time. A 10-character text takes about 3 seconds to type.
        if (typingIndex < TypingCharacters.Length && Time.realtimeSinceStartup > timer)
        {
            TargetText.text += TypingCharacters[typingIndex];
            typingIndex++;
            timer = Time.realtimeSinceStartup + 0.3f;
		}

	}







	void AssignTargetTextVariable()
	{
		#region Tutorial
		if (UserPrefs.currentLevel == 0) {
			TypingText = Constants.LevelDescriptions [0];
		} else if (UserPrefs.currentLevel == 1) {
			TypingText = Constants.LevelDescriptions [1];
		} else if (UserPrefs.currentLevel == 2) {
			TypingText = Constants.LevelDescriptions [2];
		} else if (UserPrefs.currentLevel == 3) {
			TypingText = Constants.LevelDescriptions [3];
		} 


		#endregion

		#region Forest
		else if (UserPrefs.currentLevel == 4) {
			TypingText = Constants.LevelDescriptions [4];
		} else if (UserPrefs.currentLevel == 5) {
			TypingText = Constants.LevelDescriptions [5];
		} else if (UserPrefs.currentLevel == 6) {
			TypingText = Constants.LevelDescriptions [6];
		} else if (UserPrefs.currentLevel == 7) {
			TypingText = Constants.LevelDescriptions [7];
		} else if (UserPrefs.currentLevel == 8) {
			TypingText = Constants.LevelDescriptions [8];
		} else if (UserPrefs.currentLevel == 9) {
			TypingText = Constants.LevelDescriptions [9];
		}
		#endregion 
		#region Poison Forest
		else if (UserPrefs.currentLevel == 10) {
			TypingText = Constants.LevelDescriptions [10];
		} else if (UserPrefs.currentLevel == 11) {
			TypingText = Constants.LevelDescriptions [11];
		} else if (UserPrefs.currentLevel == 12) {
			TypingText = Constants.LevelDescriptions [12];
		} else if (UserPrefs.currentLevel == 13) {
			TypingText = Constants.LevelDescriptions [13];
		} 
		#endregion
		#region Wild Forest
		else if (UserPrefs.currentLevel == 14) {
			TypingText = Constants.LevelDescriptions [14];
		} else if (UserPrefs.currentLevel == 15) {
			TypingText = Constants.LevelDescriptions [15];
		} else if (UserPrefs.currentLevel == 16) {
			TypingText = Constants.LevelDescriptions [16];
		} else if (UserPrefs.currentLevel == 17) {
			TypingText = Constants.LevelDescriptions [17];
		}

		#endregion
	}
}
