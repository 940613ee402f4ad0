using UnityEngine;
using GameServices;

public static class UnityAdsHelper {

	public static void ShowAd(string zone) {
		AdNetwork.ShowRewardedVideo(zone, HandleShowResult);
	}

	// Rewards only a video watched to the end, by the source flag the caller set. Every caller sets
	// all three flags before ShowAd, so they are left as they are.
	static void HandleShowResult(AdResult result) {
		if (result != AdResult.Finished)
			return;
		if (Variables.isPlayerUnlockBtnSource)
			SingletonForScripts<RewardManager>.Instance.unlockPlayer(UserPrefs.playerID);
		else if (Variables.isFreeCoinsBtnSource)
			SingletonForScripts<RewardManager>.Instance.awardFreeCoins();
		else if (Variables.isFreeModeBtnSource)
			SingletonForScripts<RewardManager>.Instance.unlockFreeMode();
	}
}
