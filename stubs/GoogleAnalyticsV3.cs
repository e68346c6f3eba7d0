// Stand-in for Google Analytics V3 (the GoogleAnalyticsV3 component VideoAd holds): LogEvent prints
// each event and keeps it in GoogleAnalyticsV3.Events as "category | action | label | value".
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public static readonly List<string> Events = new List<string> ();

	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) {
		string line = eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value;
		Events.Add (line);
		Debug.Log ("Google Analytics: event " + line);
	}
}
