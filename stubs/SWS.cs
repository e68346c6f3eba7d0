// Stand-in for Simple Waypoint System (namespace SWS): PathManager holds the waypoints and
// splineMove walks its object from waypoint to waypoint at `speed` units a second on the frame
// loop, invoking each waypoint's UnityEvent when the object arrives on it. Only the members NPC and
// TowerControll use. The object moves in straight lines and its rotation is left alone.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS {

	public class PathManager : MonoBehaviour {
		public Transform[] waypoints;
	}

	public class splineMove : MonoBehaviour {
		public PathManager pathContainer;
		public float speed = 5f;
		public DG.Tweening.AxisConstraint lockRotation;
		// One event a waypoint, invoked when the object arrives on that waypoint.
		public List<UnityEvent> events = new List<UnityEvent> ();
		// The waypoint the object is heading for.
		public int currentPoint;

		bool moving;

		// Takes the path and gives it a fresh event for each waypoint.
		public void SetPath (PathManager newPath) {
			pathContainer = newPath;
			events = new List<UnityEvent> ();
			for (int i = 0; i < newPath.waypoints.Length; i++) {
				events.Add (new UnityEvent ());
			}
			currentPoint = 0;
		}

		// Moves on towards currentPoint; after ResetToStart that is the first waypoint, where the
		// object already stands, so its event is invoked in the first frame.
		public void StartMove () {
			moving = true;
		}

		public void Stop () {
			moving = false;
		}

		public void ResetToStart () {
			currentPoint = 0;
			transform.position = pathContainer.waypoints[0].position;
		}

		void Update () {
			if (!moving) {
				return;
			}
			Transform[] waypoints = pathContainer.waypoints;
			float step = speed * Time.deltaTime;
			// Several waypoints can be passed in one frame; each event is invoked with the object
			// standing exactly on its waypoint.
			while (moving && currentPoint < waypoints.Length) {
				Vector3 position = transform.position;
				Vector3 target = waypoints[currentPoint].position;
				float dx = target.x - position.x, dy = target.y - position.y, dz = target.z - position.z;
				float distance = (float)System.Math.Sqrt (dx * dx + dy * dy + dz * dz);
				if (distance > step) {
					float f = step / distance;
					transform.position = new Vector3 (position.x + dx * f, position.y + dy * f, position.z + dz * f);
					return;
				}
				step -= distance;
				transform.position = target;
				int reached = currentPoint;
				currentPoint++;
				if (currentPoint >= waypoints.Length) {
					moving = false;
				}
				events[reached].Invoke ();
			}
		}
	}
}
