using UnityEngine;
using GameServices;

public class AdsManager : SingeltonBase<AdsManager> {

	// Interstitial shown when a level (or challenge) ends.
	public void ShowMopubAdOnLevelEnd() {
		AdNetwork.ShowInterstitial();
	}

	public void RequestForMopubAd() {
		AdNetwork.RequestAd();
	}

	public void PlayHavenOnMoreGames() {
		AdNetwork.ShowMoreGames();
	}
}
