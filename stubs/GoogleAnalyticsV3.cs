// Stand-in for the Google Analytics plugin's GoogleAnalyticsV3 component, not its code: no network; each
// call prints one line.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public void LogScreen (string title) {
		Debug.Log ("GoogleAnalyticsV3.LogScreen " + title);
	}

	public void LogEvent (string category, string action, string label, long value) {
		Debug.Log ("GoogleAnalyticsV3.LogEvent " + category + " " + action + " " + label + " " + value);
	}
}
