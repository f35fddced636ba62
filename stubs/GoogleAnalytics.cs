// Stand-in for the Google Analytics plug-in: no service is reached; each event prints a line.
using UnityEngine;

public class GoogleAnalytics {
	public static GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogEvent(string category, string action, string label, long value) {
		Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
