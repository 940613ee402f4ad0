using UnityEngine;

public class TapStreamManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Kept across scene loads so the tracker lives for the whole session.
		DontDestroyOnLoad(this);
	}
	void Start()
	{

		// The Amazon build never creates the tracker.
		if(!UserPrefs.isAmazonBuild) {
		Tapstream.Config config = new Tapstream.Config();
		Tapstream.Create("YOUR_ACCOUNT_NAME","YOUR_SDK_SECRET", config);
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
