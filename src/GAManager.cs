using UnityEngine;
using GameServices;

public class GAManager : SingeltonBase<GAManager> {

	// Hands the design event on to analytics.
	public void LogDesignEvent(string eventName) {
		AnalyticsService.LogDesignEvent(eventName);
	}
}
