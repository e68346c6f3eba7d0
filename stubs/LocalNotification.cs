// Stand-in for the LocalNotification plug-in (device notifications): SendNotification prints the
// notification and keeps it in LocalNotification.Sent as "#id +delay title: message".
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification {

	public enum NotificationExecuteMode {
		Inexact
	}

	public static readonly List<string> Sent = new List<string> ();

	public static void SendNotification (int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode) {
		string line = "#" + id + " +" + delay + " " + title + ": " + message;
		Sent.Add (line);
		Debug.Log ("Notification " + line);
	}
}
