// Stand-in for EasyTouch (the touch input plug-in): the On_TouchDown and On_TouchUp events,
// GetAutoUpdatePickedObject and Gesture.GetCurrentPickedObject that TowerControll uses. There is no
// screen here, so the host puts a finger on an object with HostTouch and lifts it with HostRelease;
// a hidden EasyTouch object (kept across scene loads) raises the events on the frame loop.
using UnityEngine;

public class Gesture {
	public GameObject pickedObject;

	// The object under the finger.
	public GameObject GetCurrentPickedObject () {
		return pickedObject;
	}
}

public class EasyTouch : MonoBehaviour {

	public delegate void TouchDownHandler (Gesture gesture);
	public delegate void TouchUpHandler (Gesture gesture);

	// Raised every frame while a finger is down.
	public static event TouchDownHandler On_TouchDown;
	// Raised once when the finger lifts.
	public static event TouchUpHandler On_TouchUp;

	static EasyTouch driver;
	static GameObject fingerObject;
	static bool fingerDown;
	static bool downRaised;
	static bool releasePending;

	// Objects are picked by the host, never by EasyTouch itself.
	public static bool GetAutoUpdatePickedObject () {
		return false;
	}

	// Host: the finger is down on picked (or moves onto it) from the next frame on.
	public static void HostTouch (GameObject picked) {
		if (driver == null) {
			GameObject holder = new GameObject ("EasyTouch");
			DontDestroyOnLoad (holder);
			driver = holder.AddComponent<EasyTouch> ();
			fingerDown = false;
		}
		if (!fingerDown || releasePending) {
			downRaised = false;
		}
		fingerObject = picked;
		fingerDown = true;
		releasePending = false;
	}

	// Host: the finger lifts at the next frame, which raises On_TouchUp once (after one
	// On_TouchDown if no frame has run since the touch).
	public static void HostRelease () {
		if (fingerDown) {
			releasePending = true;
		}
	}

	void Update () {
		if (!fingerDown) {
			return;
		}
		if (!releasePending || !downRaised) {
			downRaised = true;
			if (On_TouchDown != null) {
				On_TouchDown (NewGesture ());
			}
		}
		if (releasePending) {
			fingerDown = false;
			releasePending = false;
			if (On_TouchUp != null) {
				On_TouchUp (NewGesture ());
			}
			fingerObject = null;
		}
	}

	static Gesture NewGesture () {
		Gesture gesture = new Gesture ();
		gesture.pickedObject = fingerObject;
		return gesture;
	}
}
