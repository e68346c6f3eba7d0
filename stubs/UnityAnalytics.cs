// Stand-in for Unity Analytics (namespace UnityEngine.Analytics): CustomEvent prints each event and
// keeps it, in the order sent, in Analytics.Events.
using System.Collections.Generic;

namespace UnityEngine.Analytics {

	public static class Analytics {

		// Each event's name with a copy of its data.
		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>> ();

		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData) {
			Dictionary<string, object> data = new Dictionary<string, object> (eventData);
			Events.Add (new KeyValuePair<string, Dictionary<string, object>> (customEventName, data));
			List<string> pairs = new List<string> ();
			foreach (KeyValuePair<string, object> pair in data) {
				pairs.Add (pair.Key + "=" + pair.Value);
			}
			Debug.Log ("Analytics: " + customEventName + " {" + string.Join (", ", pairs) + "}");
		}
	}
}
