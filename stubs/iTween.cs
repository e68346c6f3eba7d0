// Stand-in for iTween (the tweening plug-in): ScaleTo, MoveTo, PunchScale, ColorTo, ColorFrom and
// Stop, with the hashtable keys the game's scripts pass. Each tween is an iTween component added to
// the tweened object; its Update advances it by Time.deltaTime on the frame loop, and it ends exactly
// on its target, sends "oncomplete" to the object and removes itself. A looping tween repeats until
// Stop. Easing: linear and easeOutElastic, the two types the scripts name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		linear,
		easeOutElastic
	}

	public enum LoopType {
		none,
		loop,
		pingPong
	}

	enum Kind { Scale, Move, Punch, Color }

	Kind kind;
	Vector3 fromVector;
	Vector3 toVector;
	Color fromColor;
	Color toColor;
	bool colorFrom;
	float time = 1f;
	float delay;
	float elapsed;
	EaseType easeType = EaseType.linear;
	LoopType loopType = LoopType.none;
	string onComplete;
	bool begun;
	bool stopped;

	public static void ScaleTo (GameObject target, Hashtable args) {
		iTween tween = Launch (target, Kind.Scale, args);
		tween.toVector = (Vector3)args["scale"];
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = Launch (target, Kind.Move, args);
		tween.toVector = (Vector3)args["position"];
	}

	public static void PunchScale (GameObject target, Hashtable args) {
		iTween tween = Launch (target, Kind.Punch, args);
		tween.toVector = (Vector3)args["amount"];
	}

	// Fades the renderer's _Color from its current value to color.
	public static void ColorTo (GameObject target, Color color, float time) {
		Hashtable args = new Hashtable ();
		args.Add ("time", time);
		iTween tween = Launch (target, Kind.Color, args);
		tween.toColor = color;
	}

	// Sets the renderer's _Color to color and fades it back to the value it had.
	public static void ColorFrom (GameObject target, Color color, float time) {
		Hashtable args = new Hashtable ();
		args.Add ("time", time);
		iTween tween = Launch (target, Kind.Color, args);
		tween.colorFrom = true;
		tween.fromColor = color;
	}

	// Stops every tween on the object where it stands; none of them sends its oncomplete.
	public static void Stop (GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween> ()) {
			tween.stopped = true;
			Destroy (tween);
		}
	}

	static iTween Launch (GameObject target, Kind kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		if (args.Contains ("time")) {
			tween.time = Convert.ToSingle (args["time"]);
		}
		if (args.Contains ("delay")) {
			tween.delay = Convert.ToSingle (args["delay"]);
		}
		if (args.Contains ("easetype")) {
			tween.easeType = (EaseType)args["easetype"];
		}
		if (args.Contains ("looptype")) {
			tween.loopType = (LoopType)args["looptype"];
		}
		if (args.Contains ("oncomplete")) {
			tween.onComplete = (string)args["oncomplete"];
		}
		return tween;
	}

	// The start values are read when the delay is over, as the object stands then.
	void Begin () {
		begun = true;
		switch (kind) {
		case Kind.Scale:
		case Kind.Punch:
			fromVector = transform.localScale;
			break;
		case Kind.Move:
			fromVector = transform.position;
			break;
		case Kind.Color:
			Material mat = GetComponent<Renderer> ().material;
			if (colorFrom) {
				toColor = mat.GetColor ("_Color");
				mat.SetColor ("_Color", fromColor);
			} else {
				fromColor = mat.GetColor ("_Color");
			}
			break;
		}
	}

	void Update () {
		if (stopped) {
			return;
		}
		if (delay > 0f) {
			delay -= Time.deltaTime;
			return;
		}
		if (!begun) {
			Begin ();
		}
		elapsed += Time.deltaTime;
		float t = (time <= 0f || elapsed >= time) ? 1f : elapsed / time;
		Apply (t);
		if (t < 1f) {
			return;
		}
		if (loopType == LoopType.loop) {
			elapsed = 0f;
			Apply (0f);
		} else if (loopType == LoopType.pingPong) {
			elapsed = 0f;
			if (kind != Kind.Punch) {
				Vector3 v = fromVector; fromVector = toVector; toVector = v;
				Color c = fromColor; fromColor = toColor; toColor = c;
			}
		} else {
			stopped = true;
			Destroy (this);
			if (onComplete != null) {
				gameObject.SendMessage (onComplete);
			}
		}
	}

	// t runs from 0 to 1; at 1 every kind stands exactly on its end value.
	void Apply (float t) {
		switch (kind) {
		case Kind.Scale:
			transform.localScale = LerpVector (fromVector, toVector, Ease (t));
			break;
		case Kind.Move:
			transform.position = LerpVector (fromVector, toVector, Ease (t));
			break;
		case Kind.Punch:
			// Rises to start + amount at mid-time and comes back to the start scale.
			float p = (t >= 1f) ? 0f : (float)Math.Sin (t * Math.PI);
			transform.localScale = new Vector3 (fromVector.x + toVector.x * p, fromVector.y + toVector.y * p, fromVector.z + toVector.z * p);
			break;
		case Kind.Color:
			float e = Ease (t);
			Color c = (t >= 1f) ? toColor : new Color (fromColor.r + (toColor.r - fromColor.r) * e, fromColor.g + (toColor.g - fromColor.g) * e, fromColor.b + (toColor.b - fromColor.b) * e, fromColor.a + (toColor.a - fromColor.a) * e);
			GetComponent<Renderer> ().material.SetColor ("_Color", c);
			break;
		}
	}

	float Ease (float t) {
		if (t <= 0f || t >= 1f) {
			return t <= 0f ? 0f : 1f;
		}
		if (easeType == EaseType.easeOutElastic) {
			// Overshoots and settles: 1 + 2^(-10t) * sin((10t - 0.75) * 2pi/3).
			return (float)(1.0 + Math.Pow (2.0, -10.0 * t) * Math.Sin ((10.0 * t - 0.75) * (2.0 * Math.PI / 3.0)));
		}
		return t;
	}

	static Vector3 LerpVector (Vector3 a, Vector3 b, float e) {
		if (e == 1f) {
			return b;
		}
		return new Vector3 (a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}
}
