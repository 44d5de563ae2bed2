// Stand-in for the Google Analytics plugin: each hit is printed, none is sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) {
		Debug.Log("Analytics: screen " + title);
	}

	public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel) {
		Debug.Log("Analytics: timing " + timingCategory + " " + timingInterval + " s " + timingName + " " + timingLabel);
	}
}
