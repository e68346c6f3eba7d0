// Stand-in for the Unity engine: objects, components, the transform hierarchy, Instantiate and
// Destroy, the frame loop with its messages, coroutines and trigger checks, time, random numbers,
// debug output, the application's data path, PlayerPrefs, Resources and scene loading. Nothing is
// drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

#pragma warning disable SYSLIB0050

namespace UnityEngine {

	public enum Space { World, Self }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	// A destroyed object compares equal to null, as in the engine.
	public class Object {
		internal static int nextId = 1;
		internal int id;
		internal bool destroyed;
		string m_name = "";

		public Object () {
			id = nextId++;
		}

		public virtual string name {
			get { return m_name; }
			set { m_name = value; }
		}

		public int GetInstanceID () {
			return id;
		}

		public override string ToString () {
			if (destroyed) return "null";
			return name + " (" + GetType ().FullName + ")";
		}

		/// <summary>
		/// Equals here is plain reference identity, so a destroyed object's Equals(null) gives
		/// false. Unity's Equals treats a destroyed object as equal to null, as == does.
		/// </summary>
		public override bool Equals (object other) {
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode () {
			return id;
		}

		internal static bool IsNull (Object o) {
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		internal Object CloneOther () {
			Object o = (Object)MemberwiseClone ();
			o.id = nextId++;
			o.destroyed = false;
			return o;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate (original, true, position, rotation, null, false);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Instantiate ((Object)original, position, rotation);
		}

		// Takes effect at the end of the frame (after the delay, in game time).
		public static void Destroy (Object obj) {
			Destroy (obj, 0f);
		}

		public static void Destroy (Object obj, float t) {
			if (IsNull (obj)) return;
			if (t > 0f) Engine.delayedDestroys.Add (new KeyValuePair<Object, double> (obj, Engine.now + t));
			else Engine.pendingDestroys.Add (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			if (IsNull (target)) return;
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			// For a child object this marks the root above it, so the whole tree survives scene
			// loads. Unity's DontDestroyOnLoad only takes effect on root objects or components on
			// them.
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return (T)FindObjectOfType (typeof (T));
		}

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Engine.objects) {
				if (go.destroyed || !go.activeH) continue;
				if (type.IsInstanceOfType (go)) return go;
				foreach (Component c in go.comps) if (type.IsInstanceOfType (c)) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component> ();
		internal Transform tr;
		internal bool activeSelfF = true;
		internal bool activeH = true;
		internal bool dontDestroy;
		string m_tag = "Untagged";

		public GameObject (string name) : this (name, false) {
		}

		public GameObject (string name, params Type[] components) : this (name, false) {
			foreach (Type t in components) AddComponent (t);
		}

		internal GameObject (string name, bool rect) {
			this.name = name;
			tr = rect ? new RectTransform () : new Transform ();
			tr.go = this;
			comps.Add (tr);
			Engine.objects.Add (this);
		}

		public Transform transform {
			get { return tr; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public string tag {
			get { return m_tag; }
			// Any string is taken as a tag in this stub. Unity throws a UnityException when the
			// tag has not been defined in the project.
			set { m_tag = value; }
		}

		public bool activeSelf {
			get { return activeSelfF; }
		}

		public bool activeInHierarchy {
			get { return activeH && !destroyed; }
		}

		public void SetActive (bool value) {
			if (activeSelfF == value) return;
			activeSelfF = value;
			Engine.UpdateActive (tr);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			if (typeof (Transform).IsAssignableFrom (type)) {
				if (type == typeof (RectTransform) && !(tr is RectTransform)) Engine.MakeRect (this);
				return tr;
			}
			Component c = (Component)Activator.CreateInstance (type, true);
			Engine.Attach (this, c);
			if (c is MonoBehaviour) Engine.Refresh ((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T> () {
			for (int i = 0; i < comps.Count; i++) {
				if (comps [i] is T) return (T)(object)comps [i];
			}
			return default (T);
		}

		public T[] GetComponents<T> () {
			List<T> list = new List<T> ();
			foreach (Component c in comps) if (c is T) list.Add ((T)(object)c);
			return list.ToArray ();
		}

		public T[] GetComponentsInChildren<T> () {
			return GetComponentsInChildren<T> (false);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			List<T> list = new List<T> ();
			Collect (tr, includeInactive, list);
			return list.ToArray ();
		}

		static void Collect<T> (Transform t, bool includeInactive, List<T> list) {
			if (!includeInactive && !t.go.activeH) return;
			foreach (Component c in t.go.comps) if (c is T) list.Add ((T)(object)c);
			foreach (Transform k in t.kids) Collect (k, includeInactive, list);
		}

		public void SendMessage (string methodName) {
			// The message reaches the object even while it is inactive, as long as it is not
			// destroyed. Unity sends no messages to inactive objects.
			Engine.Send (this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		// Active objects only, by name or by path ("A/B/C").
		public static GameObject Find (string name) {
			return Engine.FindObject (name, false);
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go.tr; }
		}

		public override string name {
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component {
		internal bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour) Engine.Refresh ((MonoBehaviour)this);
			}
		}

		public bool isActiveAndEnabled {
			get { return m_enabled && go != null && go.activeH && !destroyed; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal Engine.Messages msgs;
		internal bool awoken, onEnabled, started, startQueued;

		public static void print (object message) {
			Debug.Log (message);
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Engine.StartRoutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine (methodName, null, false);
		}

		Coroutine StartCoroutine (string methodName, object value, bool hasValue) {
			MethodInfo m = Engine.FindMethod (GetType (), methodName, hasValue);
			if (m == null) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = Engine.InvokeMethod (this, m, value, hasValue) as IEnumerator;
			if (e == null) return null;
			return Engine.StartRoutine (this, e);
		}

		public void StopAllCoroutines () {
			foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true;
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int resumeFrame;
		internal double waitUntil = -1;
		internal Coroutine waitFor;
		internal AsyncOperation waitOp;
	}

	// Local values are kept; world values are worked out through the parents.
	public class Transform : Component, IEnumerable {
		internal Vector3 lp = Vector3.zero;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform> ();
		// Stamp of the last change to this transform's local values or parent (for cached world boxes).
		internal int ver;
		internal static int stamp;

		internal Transform () {
			ver = ++stamp;
		}

		public Vector3 localPosition {
			get { return lp; }
			set { lp = value; ver = ++stamp; }
		}

		public Vector3 position {
			get { return par == null ? lp : par.TransformPoint (lp); }
			set { lp = par == null ? value : par.InverseTransformPoint (value); ver = ++stamp; }
		}

		public Quaternion localRotation {
			get { return lr; }
			set { lr = value; ver = ++stamp; }
		}

		public Quaternion rotation {
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse (par.rotation) * value; ver = ++stamp; }
		}

		/// <summary>
		/// Read-only in this stub. Unity's eulerAngles can also be set to turn the object.
		/// </summary>
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
		}

		public Vector3 localScale {
			get { return ls; }
			set { ls = value; ver = ++stamp; }
		}

		public Vector3 lossyScale {
			get { return par == null ? ls : Vector3.Scale (par.lossyScale, ls); }
		}

		/// <summary>
		/// Read-only in this stub. Unity's forward can also be set, which turns the object to face
		/// that way.
		/// </summary>
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		// Assigning keeps the world position, rotation and scale.
		public Transform parent {
			get { return par; }
			set { SetParent (value, true); }
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.par != null) t = t.par;
				return t;
			}
		}

		public int childCount {
			get { return kids.Count; }
		}

		public void SetParent (Transform p) {
			SetParent (p, true);
		}

		public void SetParent (Transform p, bool worldPositionStays) {
			if (ReferenceEquals (p, par)) return;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			if (par != null) par.kids.Remove (this);
			par = p;
			ver = ++stamp;
			if (p != null) p.kids.Add (this);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				ls = p == null ? ws : Divide (ws, p.lossyScale);
			}
			Engine.UpdateActive (this);
		}

		static Vector3 Divide (Vector3 a, Vector3 b) {
			return new Vector3 (b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
		}

		public Transform GetChild (int index) {
			if (index < 0 || index >= kids.Count) throw new UnityException ("Transform child out of bounds");
			return kids [index];
		}

		// Direct children by name, or a path of names ("A/B"); inactive ones too.
		public Transform Find (string name) {
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				if (part.Length == 0) continue;
				Transform found = null;
				foreach (Transform k in t.kids) {
					if (k.go.name == part) {
						found = k;
						break;
					}
				}
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild (string name) {
			return Find (name);
		}

		public IEnumerator GetEnumerator () {
			for (int i = 0; i < kids.Count; i++) yield return kids [i];
		}

		public void Rotate (Vector3 eulers) {
			Rotate (eulers, Space.Self);
		}

		public void Rotate (Vector3 eulers, Space relativeTo) {
			Quaternion q = Quaternion.Euler (eulers);
			ver = ++stamp;
			if (relativeTo == Space.Self) lr = lr * q;
			else rotation = q * rotation;
		}

		public void Rotate (float x, float y, float z) {
			Rotate (new Vector3 (x, y, z), Space.Self);
		}

		public void LookAt (Transform target) {
			LookAt (target.position, Vector3.up);
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation (dir, worldUp);
		}

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 v = lp + lr * new Vector3 (ls.x * p.x, ls.y * p.y, ls.z * p.z);
			return par == null ? v : par.TransformPoint (v);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 v = par == null ? p : par.InverseTransformPoint (p);
			return Divide (Quaternion.Inverse (lr) * (v - lp), ls);
		}
	}

	// The anchors are always at the parent's centre, so the rectangle's size is sizeDelta; the
	// local position is the pivot's place.
	public sealed class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2 (100f, 100f);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);

		internal RectTransform () {
		}

		public Rect rect {
			get {
				return new Rect (-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
			}
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		[NonSerialized] internal int boxStamp = -1;
		[NonSerialized] internal Bounds box;
		[NonSerialized] internal Vector3 boxCenter, boxSize;

		// bounds, worked out again only when a transform above or the box itself has changed.
		internal Bounds WorldBox () {
			int m = 0;
			for (Transform t = go.tr; t != null; t = t.par) if (t.ver > m) m = t.ver;
			BoxCollider bc = this as BoxCollider;
			if (m != boxStamp || (bc != null && (bc.center != boxCenter || bc.size != boxSize))) {
				box = bounds;
				boxStamp = m;
				if (bc != null) {
					boxCenter = bc.center;
					boxSize = bc.size;
				}
			}
			return box;
		}

		// World-space box; a plain collider is a point at the object's position.
		public virtual Bounds bounds {
			get { return new Bounds (transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// The box scaled by lossyScale and turned with the object, then the axis-aligned box around it.
		public override Bounds bounds {
			get {
				Transform t = transform;
				Vector3 c = t.TransformPoint (center);
				Vector3 s = t.lossyScale;
				float hx = Math.Abs (s.x * size.x) * 0.5f, hy = Math.Abs (s.y * size.y) * 0.5f, hz = Math.Abs (s.z * size.z) * 0.5f;
				Quaternion q = t.rotation;
				float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
				float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z, wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
				float m00 = 1f - 2f * (yy + zz), m01 = 2f * (xy - wz), m02 = 2f * (xz + wy);
				float m10 = 2f * (xy + wz), m11 = 1f - 2f * (xx + zz), m12 = 2f * (yz - wx);
				float m20 = 2f * (xz - wy), m21 = 2f * (yz + wx), m22 = 1f - 2f * (xx + yy);
				float ex = Math.Abs (m00) * hx + Math.Abs (m01) * hy + Math.Abs (m02) * hz;
				float ey = Math.Abs (m10) * hx + Math.Abs (m11) * hy + Math.Abs (m12) * hz;
				float ez = Math.Abs (m20) * hx + Math.Abs (m21) * hy + Math.Abs (m22) * hz;
				return new Bounds (c, new Vector3 (ex * 2f, ey * 2f, ez * 2f));
			}
		}
	}

	public class UnityException : Exception {
		public UnityException (string message) : base (message) {
		}
	}

	// Game time advances by Engine.FrameStep every frame, so runs repeat.
	public static class Time {
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get { return Engine.FrameStep; } }
	}

	// Seeded by the host (InitState), so runs repeat.
	public static class Random {
		/// <summary>
		/// Until the host calls InitState, the sequence starts from seed 0 and is the same on every
		/// run. Unity seeds its generator differently each time the game starts. The numbers drawn
		/// for a given seed also differ from Unity's.
		/// </summary>
		internal static System.Random rng = new System.Random (0);

		public static void InitState (int seed) {
			rng = new System.Random (seed);
		}

		// The upper bound is excluded.
		public static int Range (int min, int max) {
			if (min == max) return min;
			if (min < max) return rng.Next (min, max);
			return rng.Next (max + 1, min + 1);
		}

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here. Unity's float Range can
		/// return max. The int overload above excludes max in both.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float)rng.NextDouble () * (max - min);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message == null ? "Null" : message.ToString ());
		}

		/// <summary>
		/// Warnings and errors are written to the console exactly like Log lines, with no mark of
		/// their level. Unity's console keeps the three apart.
		/// </summary>
		public static void LogWarning (object message) {
			Log (message);
		}

		public static void LogError (object message) {
			Log (message);
		}
	}

	public static class Application {
		public static bool runInBackground;

		public static string persistentDataPath {
			get {
				string p = Engine.PersistentDataPath;
				if (!Directory.Exists (p)) Directory.CreateDirectory (p);
				return p;
			}
		}

		// On a phone this ends the app; here it is only noted.
		public static void Quit () {
			Debug.Log ("Application.Quit");
		}
	}

	public static class SystemInfo {
		static string id;

		// The same on every run on this machine.
		public static string deviceUniqueIdentifier {
			get {
				if (id == null) {
					byte[] hash = System.Security.Cryptography.SHA1.HashData (Encoding.UTF8.GetBytes ("TowerGame:" + Environment.MachineName + ":" + Environment.UserName));
					id = Convert.ToHexString (hash).ToLowerInvariant ();
				}
				return id;
			}
		}
	}

	// Kept in PlayerPrefs.txt under Application.persistentDataPath, written on every change and read
	// again whenever that path changes.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		internal static string loadedFrom;

		static string FilePath {
			get { return Path.Combine (Engine.PersistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, object> Values {
			get {
				string file = FilePath;
				if (loadedFrom != file) {
					loadedFrom = file;
					values = new Dictionary<string, object> ();
					if (File.Exists (file)) {
						foreach (string line in File.ReadAllLines (file)) {
							string[] parts = line.Split ('\t');
							if (parts.Length != 3) continue;
							string key = Unescape (parts [1]), val = Unescape (parts [2]);
							if (parts [0] == "i") values [key] = int.Parse (val, System.Globalization.CultureInfo.InvariantCulture);
							else if (parts [0] == "f") values [key] = float.Parse (val, System.Globalization.CultureInfo.InvariantCulture);
							else values [key] = val;
						}
					}
				}
				return values;
			}
		}

		static string Escape (string s) {
			return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n").Replace ("\r", "\\r");
		}

		static string Unescape (string s) {
			StringBuilder b = new StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				if (s [i] == '\\' && i + 1 < s.Length) {
					char c = s [++i];
					b.Append (c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else b.Append (s [i]);
			}
			return b.ToString ();
		}

		public static void Save () {
			Dictionary<string, object> v = Values;
			StringBuilder b = new StringBuilder ();
			foreach (KeyValuePair<string, object> kv in v) {
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string val = kv.Value is float ? ((float)kv.Value).ToString ("R", System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString (kv.Value, System.Globalization.CultureInfo.InvariantCulture);
				b.Append (kind).Append ('\t').Append (Escape (kv.Key)).Append ('\t').Append (Escape (val)).Append ('\n');
			}
			Directory.CreateDirectory (Engine.PersistentDataPath);
			File.WriteAllText (FilePath, b.ToString ());
		}

		static void Set (string key, object value) {
			Values [key] = value;
			Save ();
		}

		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static float GetFloat (string key) { return GetFloat (key, 0f); }

		public static int GetInt (string key, int defaultValue) {
			object v;
			return Values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue) {
			object v;
			return Values.TryGetValue (key, out v) && v is float ? (float)v : defaultValue;
		}
	}

	// A Sprite named after the file, for a path that has a file (any extension) under the build's
	// Resources folder; null otherwise. The same path gives the same Sprite.
	public static class Resources {
		internal static readonly Dictionary<string, Sprite> cache = new Dictionary<string, Sprite> ();

		public static Object Load (string path, Type systemTypeInstance) {
			// Any type that a Sprite cannot be assigned to gives null in this stub. Unity loads
			// the asset of the requested type, whatever it is.
			if (!systemTypeInstance.IsAssignableFrom (typeof (Sprite))) return null;
			Sprite s;
			if (!cache.TryGetValue (path, out s)) {
				s = null;
				string full = Path.Combine (AppContext.BaseDirectory, "Resources", path);
				string dir = Path.GetDirectoryName (full), file = Path.GetFileName (full);
				if (file.Length > 0 && Directory.Exists (dir) && Directory.GetFiles (dir, file + ".*").Length > 0) {
					// The file is only looked for, never read, so this Sprite carries nothing but
					// its name. A Sprite loaded by Unity holds the image data.
					s = new Sprite ();
					s.name = file;
				}
				cache [path] = s;
			}
			return s;
		}
	}

	// The host's side of the engine: scenes, the frame loop and what a player does outside the scripts.
	public static class Engine {
		public const float FrameStep = 0.02f;
		// An asynchronous load reaches 0.9 after this many frames (two seconds).
		const int AsyncLoadFrames = 100;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour> ();
		internal static readonly List<MonoBehaviour> lateUpdaters = new List<MonoBehaviour> ();
		internal static readonly List<MonoBehaviour> guiUsers = new List<MonoBehaviour> ();
		internal static readonly List<Collider> colliders = new List<Collider> ();
		internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<Object> pendingDestroys = new List<Object> ();
		internal static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>> ();
		static HashSet<long> touching = new HashSet<long> ();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> touchingPairs = new Dictionary<long, KeyValuePair<Collider, Collider>> ();

		internal static double now;
		internal static int frame;
		internal static int hold;
		static bool anyDestroyed;
		static bool inFrame;

		class SceneDef {
			public int index;
			public string name;
			public Action build;
		}

		static readonly List<SceneDef> scenes = new List<SceneDef> ();
		static SceneDef pendingLoad;
		internal static AsyncOperation asyncLoad;
		internal static SceneManagement.Scene activeScene = new SceneManagement.Scene ("");

		static string persistentDataPath;

		public static string PersistentDataPath {
			get {
				if (persistentDataPath == null) {
					string env = Environment.GetEnvironmentVariable ("GAME_DATA_PATH");
					persistentDataPath = !string.IsNullOrEmpty (env) ? env : Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".local", "share", "TowerGame");
				}
				return persistentDataPath;
			}
			set {
				persistentDataPath = value;
				PlayerPrefs.loadedFrom = null;
			}
		}

		public static IEnumerable<GameObject> Objects {
			get {
				List<GameObject> list = new List<GameObject> ();
				foreach (GameObject go in objects) if (!go.destroyed) list.Add (go);
				return list;
			}
		}

		public static string ActiveSceneName {
			get { return activeScene.name; }
		}

		public static GameObject Find (string nameOrPath) {
			return FindObject (nameOrPath, true);
		}

		// Clicks the nth control of that label drawn in the next frame and runs that frame; false
		// when no control took the click, which is then dropped.
		public static bool ClickGui (string label, int nth) {
			GUI.pendingClick = label;
			GUI.pendingSkip = nth - 1;
			Step ();
			bool taken = GUI.pendingClick == null;
			GUI.pendingClick = null;
			return taken;
		}

		public static void SetFocus (bool focus) {
			SendToAll ("OnApplicationFocus", focus);
		}

		public static void SetPause (bool pause) {
			SendToAll ("OnApplicationPause", pause);
		}

		static void SendToAll (string message, bool value) {
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (b.destroyed || !b.isActiveAndEnabled) continue;
				MethodInfo m = FindMethod (b.GetType (), message, true);
				if (m != null) StartIfRoutine (b, InvokeMethod (b, m, value, true));
			}
		}

		static void StartIfRoutine (MonoBehaviour b, object r) {
			if (r is IEnumerator) b.StartCoroutine ((IEnumerator)r);
		}

		public static void RegisterScene (int index, string name, Action build) {
			scenes.RemoveAll (s => s.index == index || s.name == name);
			scenes.Add (new SceneDef { index = index, name = name, build = build });
		}

		public static void Reset () {
			hold = 0;
			inFrame = false;
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.destroyed && go.tr.par == null) DestroyNow (go);
			}
			anyDestroyed = false;
			objects.Clear ();
			behaviours.Clear ();
			updaters.Clear ();
			lateUpdaters.Clear ();
			guiUsers.Clear ();
			colliders.Clear ();
			pendingStart.Clear ();
			routines.Clear ();
			pendingDestroys.Clear ();
			delayedDestroys.Clear ();
			touching.Clear ();
			Array.Clear (live, 0, live.Length);
			touchingPairs.Clear ();
			pendingLoad = null;
			asyncLoad = null;
			activeScene = new SceneManagement.Scene ("");
			now = 0;
			frame = 0;
			SceneManagement.SceneManager.sceneLoaded = null;
			PlayerPrefs.loadedFrom = null;
			Resources.cache.Clear ();
			GUI.pendingClick = null;
			AudioSource.LastClipAtPoint = null;
			AudioSource.ClipsPlayedAtPoint.Clear ();
			Object.nextId = 1;
		}

		public static void Run (float seconds) {
			int n = (int)Math.Ceiling (seconds / FrameStep - 1e-4);
			for (int i = 0; i < n; i++) Step ();
		}

		public static void Step () {
			inFrame = true;
			frame++;
			now += FrameStep;

			// Start, for behaviours enabled before this frame.
			List<MonoBehaviour> starting = pendingStart;
			pendingStart = new List<MonoBehaviour> ();
			foreach (MonoBehaviour b in starting) {
				b.startQueued = false;
				if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				Call (b, b.msgs.Start);
			}

			int n = updaters.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour b = updaters [i];
				if (b.started && !b.destroyed && b.m_enabled && b.go.activeH) Call (b, b.msgs.Update);
			}

			RunCoroutines ();

			n = lateUpdaters.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour b = lateUpdaters [i];
				if (b.started && !b.destroyed && b.m_enabled && b.go.activeH) Call (b, b.msgs.LateUpdate);
			}

			// Triggers are tested once every frame, after LateUpdate, rather than on the fixed
			// physics step that Unity uses. A pair also touches here without either object having
			// a Rigidbody, which Unity requires before it sends trigger messages.
			CheckTriggers ();

			n = guiUsers.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour b = guiUsers [i];
				if (b.awoken && !b.destroyed && b.m_enabled && b.go.activeH) Call (b, b.msgs.OnGUI);
			}

			// Deferred destroys.
			for (int i = 0; i < delayedDestroys.Count; i++) {
				if (delayedDestroys [i].Value <= now + 1e-6) {
					pendingDestroys.Add (delayedDestroys [i].Key);
					delayedDestroys.RemoveAt (i);
					i--;
				}
			}
			while (pendingDestroys.Count > 0) {
				Object[] list = pendingDestroys.ToArray ();
				pendingDestroys.Clear ();
				foreach (Object o in list) DestroyNow (o);
			}
			Compact ();

			// Scene loading.
			if (pendingLoad != null) {
				SceneDef s = pendingLoad;
				pendingLoad = null;
				LoadNow (s, null);
			} else if (asyncLoad != null) {
				AsyncOperation op = asyncLoad;
				op.frames++;
				op.progress = 0.9f * Math.Min (1f, (float)op.frames / AsyncLoadFrames);
				if (op.progress >= 0.9f && op.allowSceneActivation) {
					asyncLoad = null;
					LoadNow ((SceneDef)op.scene, op);
				}
			}
			inFrame = false;
		}

		static void Compact () {
			if (!anyDestroyed) return;
			anyDestroyed = false;
			objects.RemoveAll (g => g.destroyed);
			behaviours.RemoveAll (b => b.destroyed);
			updaters.RemoveAll (b => b.destroyed);
			lateUpdaters.RemoveAll (b => b.destroyed);
			guiUsers.RemoveAll (b => b.destroyed);
			colliders.RemoveAll (c => c.destroyed);
		}

		// ---- scenes ----

		static SceneDef SceneByName (string name) {
			foreach (SceneDef s in scenes) if (s.name == name) return s;
			return null;
		}

		static SceneDef SceneByIndex (int index) {
			foreach (SceneDef s in scenes) if (s.index == index) return s;
			return null;
		}

		internal static void LoadScene (string name, int index) {
			SceneDef s = name != null ? SceneByName (name) : SceneByIndex (index);
			if (s == null) {
				Debug.LogError ("Scene '" + (name ?? index.ToString ()) + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (inFrame || hold > 0) pendingLoad = s;
			else LoadNow (s, null);
		}

		internal static AsyncOperation LoadSceneAsync (string name, int index) {
			SceneDef s = name != null ? SceneByName (name) : SceneByIndex (index);
			if (s == null) {
				Debug.LogError ("Scene '" + (name ?? index.ToString ()) + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation ();
			op.scene = s;
			asyncLoad = op;
			return op;
		}

		static void LoadNow (SceneDef s, AsyncOperation op) {
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.destroyed && go.tr.par == null && !go.dontDestroy) DestroyNow (go);
			}
			Compact ();
			activeScene = new SceneManagement.Scene (s.name);
			hold++;
			try {
				s.build ();
			} catch (Exception e) {
				LogException (e);
			}
			hold--;
			RefreshAll ();
			if (op != null) {
				op.progress = 1f;
				op.isDone = true;
			}
			Action<SceneManagement.Scene, SceneManagement.LoadSceneMode> loaded = SceneManagement.SceneManager.sceneLoaded;
			if (loaded != null) {
				foreach (Delegate d in loaded.GetInvocationList ()) {
					try {
						((Action<SceneManagement.Scene, SceneManagement.LoadSceneMode>)d) (activeScene, SceneManagement.LoadSceneMode.Single);
					} catch (Exception e) {
						LogException (e);
					}
				}
			}
		}

		// ---- objects and messages ----

		internal static GameObject FindObject (string path, bool includeInactive) {
			bool fromRoot = path.StartsWith ("/");
			string[] parts = path.Trim ('/').Split ('/');
			foreach (GameObject go in objects) {
				if (go.destroyed || (!includeInactive && !go.activeH)) continue;
				if (go.name != parts [parts.Length - 1]) continue;
				Transform t = go.tr;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0; i--) {
					t = t.par;
					if (t == null || t.go.name != parts [i]) {
						ok = false;
						break;
					}
				}
				if (ok && fromRoot && t.par != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		internal static void MakeRect (GameObject go) {
			Transform old = go.tr;
			RectTransform rt = new RectTransform ();
			rt.go = go;
			rt.lp = old.lp;
			rt.lr = old.lr;
			rt.ls = old.ls;
			rt.par = old.par;
			if (old.par != null) old.par.kids [old.par.kids.IndexOf (old)] = rt;
			foreach (Transform k in old.kids) {
				k.par = rt;
				rt.kids.Add (k);
			}
			old.kids.Clear ();
			go.comps [go.comps.IndexOf (old)] = rt;
			go.tr = rt;
			old.destroyed = true;
		}

		internal static void Attach (GameObject go, Component c) {
			c.go = go;
			go.comps.Add (c);
			if (c is MonoBehaviour) {
				MonoBehaviour b = (MonoBehaviour)c;
				b.msgs = Messages.For (b.GetType ());
				behaviours.Add (b);
				if (b.msgs.Update != null) updaters.Add (b);
				if (b.msgs.LateUpdate != null) lateUpdaters.Add (b);
				if (b.msgs.OnGUI != null) guiUsers.Add (b);
			} else if (c is Collider) colliders.Add ((Collider)c);
		}

		// Sends Awake, OnEnable and OnDisable as the behaviour's state asks; held back while a scene is built.
		internal static void Refresh (MonoBehaviour b) {
			if (hold > 0 || b.destroyed) return;
			GameObject go = b.go;
			if (go.activeH && !b.awoken) {
				b.awoken = true;
				Call (b, b.msgs.Awake);
				if (b.destroyed) return;
			}
			bool should = b.awoken && go.activeH && b.m_enabled;
			if (should == b.onEnabled) return;
			b.onEnabled = should;
			if (should) {
				if (!b.started && !b.startQueued) {
					b.startQueued = true;
					pendingStart.Add (b);
				}
				Call (b, b.msgs.OnEnable);
			} else Call (b, b.msgs.OnDisable);
		}

		static void RefreshAll () {
			foreach (MonoBehaviour b in behaviours.ToArray ()) Refresh (b);
		}

		internal static void UpdateActive (Transform t) {
			GameObject go = t.go;
			bool h = go.activeSelfF && (t.par == null || t.par.go.activeH);
			if (h == go.activeH) return;
			go.activeH = h;
			if (!h) {
				foreach (Coroutine c in routines) if (c.owner != null && ReferenceEquals (c.owner.go, go)) c.done = true;
			}
			foreach (Component c in go.comps.ToArray ()) if (c is MonoBehaviour) Refresh ((MonoBehaviour)c);
			foreach (Transform k in t.kids.ToArray ()) UpdateActive (k);
		}

		internal static void DestroyNow (Object o) {
			if (o.destroyed) return;
			anyDestroyed = true;
			if (o is GameObject) {
				GameObject go = (GameObject)o;
				List<GameObject> tree = new List<GameObject> ();
				Gather (go.tr, tree);
				foreach (GameObject g in tree) {
					foreach (Component c in g.comps.ToArray ()) {
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.onEnabled) {
							b.onEnabled = false;
							Call (b, b.msgs.OnDisable);
						}
					}
				}
				foreach (GameObject g in tree) {
					foreach (Component c in g.comps.ToArray ()) {
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.awoken && !b.destroyed) Call (b, b.msgs.OnDestroy);
					}
				}
				foreach (GameObject g in tree) {
					g.destroyed = true;
					foreach (Component c in g.comps) c.destroyed = true;
				}
				if (go.tr.par != null) go.tr.par.kids.Remove (go.tr);
			} else if (o is Transform) {
				Debug.LogError ("Destroying the transform component is not allowed.");
			} else if (o is Component) {
				Component c = (Component)o;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					if (b.onEnabled) {
						b.onEnabled = false;
						Call (b, b.msgs.OnDisable);
					}
					if (b.awoken) Call (b, b.msgs.OnDestroy);
				}
				c.destroyed = true;
				if (c.go != null) c.go.comps.Remove (c);
			} else o.destroyed = true;
		}

		static void Gather (Transform t, List<GameObject> list) {
			list.Add (t.go);
			foreach (Transform k in t.kids) Gather (k, list);
		}

		// ---- Instantiate ----

		static readonly object Skip = new object ();
		static readonly Dictionary<Type, List<KeyValuePair<FieldInfo, bool>>> fieldPlans = new Dictionary<Type, List<KeyValuePair<FieldInfo, bool>>> ();

		internal static Object Instantiate (Object original, bool place, Vector3 position, Quaternion rotation, Transform parent, bool worldStays) {
			if (Object.IsNull (original)) throw new ArgumentException ("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component)) {
				Object o = original.CloneOther ();
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject src = original is GameObject ? (GameObject)original : ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<MonoBehaviour> made = new List<MonoBehaviour> ();
			GameObject copy;
			hold++;
			try {
				copy = CloneTree (src, null, map, made);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> kv in map) {
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields (kv.Key, kv.Value, map);
				}
				Transform t = copy.tr;
				if (place) {
					if (parent != null) t.SetParent (parent, false);
					t.position = position;
					t.rotation = rotation;
				} else if (parent != null && !worldStays) {
					t.SetParent (parent, false);
				} else {
					t.lp = src.tr.position;
					t.lr = src.tr.rotation;
					t.ver = ++Transform.stamp;
					if (parent != null) t.SetParent (parent, true);
				}
				SetActiveTree (t);
			} finally {
				hold--;
			}
			foreach (MonoBehaviour b in made) Refresh (b);
			return map [original];
		}

		static void SetActiveTree (Transform t) {
			t.go.activeH = t.go.activeSelfF && (t.par == null || t.par.go.activeH);
			foreach (Transform k in t.kids) SetActiveTree (k);
		}

		static GameObject CloneTree (GameObject src, Transform parentCopy, Dictionary<Object, Object> map, List<MonoBehaviour> made) {
			GameObject g = new GameObject (src.name, src.tr is RectTransform);
			g.tag = src.tag;
			g.activeSelfF = src.activeSelfF;
			Transform st = src.tr, t = g.tr;
			t.lp = st.lp;
			t.lr = st.lr;
			t.ls = st.ls;
			if (st is RectTransform) {
				RectTransform sr = (RectTransform)st, r = (RectTransform)t;
				r.sizeDelta = sr.sizeDelta;
				r.pivot = sr.pivot;
			}
			map [src] = g;
			map [st] = t;
			if (parentCopy != null) {
				t.par = parentCopy;
				parentCopy.kids.Add (t);
			}
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance (c.GetType (), true);
				Attach (g, nc);
				map [c] = nc;
				if (c is Behaviour) ((Behaviour)nc).m_enabled = ((Behaviour)c).m_enabled;
				if (nc is MonoBehaviour) made.Add ((MonoBehaviour)nc);
			}
			foreach (Transform k in st.kids) CloneTree (k.go, t, map, made);
			return g;
		}

		// Script classes: the fields the engine serializes (public or [SerializeField], not
		// [NonSerialized], static, const or readonly). Engine classes: every field that is neither
		// [NonSerialized] nor readonly.
		static List<KeyValuePair<FieldInfo, bool>> FieldPlan (Type type) {
			List<KeyValuePair<FieldInfo, bool>> plan;
			if (fieldPlans.TryGetValue (type, out plan)) return plan;
			plan = new List<KeyValuePair<FieldInfo, bool>> ();
			for (Type x = type; x != null && x != typeof (MonoBehaviour) && x != typeof (Behaviour) && x != typeof (Component) && x != typeof (Object); x = x.BaseType) {
				bool engine = x.Assembly == typeof (Object).Assembly;
				foreach (FieldInfo f in x.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (engine) {
						plan.Add (new KeyValuePair<FieldInfo, bool> (f, true));
						continue;
					}
					if (f.IsPublic || HasSerializeField (f)) plan.Add (new KeyValuePair<FieldInfo, bool> (f, false));
				}
			}
			fieldPlans [type] = plan;
			return plan;
		}

		static bool HasSerializeField (FieldInfo f) {
			foreach (object a in f.GetCustomAttributes (true)) if (a.GetType ().Name == "SerializeField") return true;
			return false;
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map) {
			CopyFields (from, to, map, 0);
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map, int depth) {
			foreach (KeyValuePair<FieldInfo, bool> f in FieldPlan (from.GetType ())) {
				object v = CopyValue (f.Key.GetValue (from), map, f.Value, depth);
				if (v != Skip) f.Key.SetValue (to, v);
			}
		}

		static object CopyValue (object v, Dictionary<Object, Object> map, bool engine, int depth) {
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals (o, null)) {
				Object r;
				return map.TryGetValue (o, out r) ? r : o;
			}
			Type t = v.GetType ();
			if (t.IsValueType || v is string) return v;
			if (v is Array) {
				Array a = (Array)v;
				if (a.Rank != 1) return engine ? v : Skip;
				Array na = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e = CopyValue (a.GetValue (i), map, engine, depth);
					na.SetValue (e == Skip ? a.GetValue (i) : e, i);
				}
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList nl = (IList)Activator.CreateInstance (t);
				foreach (object item in (IList)v) {
					object e = CopyValue (item, map, engine, depth);
					nl.Add (e == Skip ? item : e);
				}
				return nl;
			}
			bool userSerializable = (t.Attributes & TypeAttributes.Serializable) != 0 && !(v is Delegate) && t.Assembly != typeof (object).Assembly && (t.Namespace == null || !t.Namespace.StartsWith ("System"));
			if (userSerializable && depth < 8 && t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
				object n = Activator.CreateInstance (t, true);
				CopyFields (v, n, map, depth + 1);
				return n;
			}
			return engine ? v : Skip;
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) return null;
			if (!owner.go.activeH) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine ();
			c.owner = owner;
			c.routine = routine;
			routines.Add (c);
			Advance (c);
			return c;
		}

		static void Advance (Coroutine c) {
			object cur;
			try {
				if (!c.routine.MoveNext ()) {
					c.done = true;
					return;
				}
				cur = c.routine.Current;
			} catch (Exception e) {
				LogException (e);
				c.done = true;
				return;
			}
			if (c.done) return;
			c.resumeFrame = frame + 1;
			c.waitUntil = -1;
			c.waitFor = null;
			c.waitOp = null;
			if (cur is WaitForSeconds) c.waitUntil = now + ((WaitForSeconds)cur).seconds;
			else if (cur is Coroutine) c.waitFor = (Coroutine)cur;
			else if (cur is IEnumerator) c.waitFor = StartRoutine (c.owner, (IEnumerator)cur);
			else if (cur is AsyncOperation) c.waitOp = (AsyncOperation)cur;
		}

		static void RunCoroutines () {
			int n = routines.Count;
			for (int i = 0; i < n; i++) {
				Coroutine c = routines [i];
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeH) {
					c.done = true;
					continue;
				}
				if (frame < c.resumeFrame) continue;
				if (c.waitUntil >= 0 && now < c.waitUntil - 1e-5) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (c.waitOp != null && !c.waitOp.isDone) continue;
				Advance (c);
			}
			routines.RemoveAll (c => c.done);
		}

		// ---- triggers ----

		static Collider[] live = new Collider [0];
		static float[] keys = new float [0];
		static int[] order = new int [0];
		static Vector3[] mins = new Vector3 [0], maxs = new Vector3 [0];
		static HashSet<long> nextTouching = new HashSet<long> ();
		static readonly List<int> activeTriggers = new List<int> (), activeOthers = new List<int> ();
		static readonly List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>> (), exited = new List<KeyValuePair<Collider, Collider>> ();

		// Sweep along x: boxes are taken in order of their left edge; each is tested against the
		// earlier ones still open on x (a trigger against all of them, a plain collider against the
		// open triggers only).
		static void CheckTriggers () {
			int n = 0;
			bool anyTrigger = false;
			if (live.Length < colliders.Count) {
				live = new Collider [colliders.Count * 2];
				keys = new float [live.Length];
				order = new int [live.Length];
				mins = new Vector3 [live.Length];
				maxs = new Vector3 [live.Length];
			}
			foreach (Collider c in colliders) {
				if (c.destroyed || !c.enabled || !c.go.activeH) continue;
				live [n++] = c;
				if (c.isTrigger) anyTrigger = true;
			}
			nextTouching.Clear ();
			entered.Clear ();
			exited.Clear ();
			if (anyTrigger && n > 1) {
				for (int i = 0; i < n; i++) {
					Bounds b = live [i].WorldBox ();
					mins [i] = b.min;
					maxs [i] = b.max;
					keys [i] = mins [i].x;
					order [i] = i;
				}
				Array.Sort (keys, order, 0, n);
				activeTriggers.Clear ();
				activeOthers.Clear ();
				for (int k = 0; k < n; k++) {
					int i = order [k];
					float x = mins [i].x;
					Prune (activeTriggers, x);
					bool trig = live [i].isTrigger;
					if (trig) {
						Prune (activeOthers, x);
						foreach (int j in activeOthers) Touch (i, j);
					}
					foreach (int j in activeTriggers) Touch (i, j);
					if (trig) activeTriggers.Add (i);
					else activeOthers.Add (i);
				}
			}
			foreach (long key in touching) {
				if (!nextTouching.Contains (key)) {
					exited.Add (touchingPairs [key]);
					touchingPairs.Remove (key);
				}
			}
			HashSet<long> tmp = touching;
			touching = nextTouching;
			nextTouching = tmp;
			if (entered.Count == 0 && exited.Count == 0) return;
			KeyValuePair<Collider, Collider>[] enteredNow = entered.ToArray (), exitedNow = exited.ToArray ();
			foreach (KeyValuePair<Collider, Collider> p in enteredNow) {
				TriggerMessage (p.Key, "OnTriggerEnter", p.Value);
				TriggerMessage (p.Value, "OnTriggerEnter", p.Key);
			}
			foreach (KeyValuePair<Collider, Collider> p in exitedNow) {
				TriggerMessage (p.Key, "OnTriggerExit", p.Value);
				TriggerMessage (p.Value, "OnTriggerExit", p.Key);
			}
		}

		static void Prune (List<int> open, float x) {
			int w = 0;
			for (int r = 0; r < open.Count; r++) if (maxs [open [r]].x >= x) open [w++] = open [r];
			open.RemoveRange (w, open.Count - w);
		}

		static void Touch (int i, int j) {
			// Overlap is tested on the axis-aligned boxes around the colliders. A turned box can
			// therefore touch more than its real shape does, where Unity tests the colliders' true
			// shapes.
			if (mins [j].y > maxs [i].y || mins [i].y > maxs [j].y || mins [j].z > maxs [i].z || mins [i].z > maxs [j].z) return;
			Collider a = live [i], b = live [j];
			if (ReferenceEquals (a.go, b.go)) return;
			if (a.id > b.id) {
				Collider t = a;
				a = b;
				b = t;
			}
			long key = ((long)a.id << 32) | (uint)b.id;
			nextTouching.Add (key);
			if (!touching.Contains (key)) {
				entered.Add (new KeyValuePair<Collider, Collider> (a, b));
				touchingPairs [key] = new KeyValuePair<Collider, Collider> (a, b);
			}
		}

		static void TriggerMessage (Collider self, string message, Collider other) {
			if (self.destroyed || other.destroyed || !self.go.activeH) return;
			Send (self.go, message, other, true, SendMessageOptions.DontRequireReceiver);
		}

		// ---- messages by name ----

		internal sealed class Messages {
			public Action<MonoBehaviour> Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnGUI, OnDestroy;
			static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages> ();

			public static Messages For (Type t) {
				Messages m;
				if (cache.TryGetValue (t, out m)) return m;
				m = new Messages ();
				m.Awake = Make (t, "Awake");
				m.OnEnable = Make (t, "OnEnable");
				m.OnDisable = Make (t, "OnDisable");
				m.Start = Make (t, "Start");
				m.Update = Make (t, "Update");
				m.LateUpdate = Make (t, "LateUpdate");
				m.OnGUI = Make (t, "OnGUI");
				m.OnDestroy = Make (t, "OnDestroy");
				cache [t] = m;
				return m;
			}

			static Action<MonoBehaviour> Make (Type t, string name) {
				MethodInfo mi = null;
				for (Type x = t; x != null && x != typeof (MonoBehaviour); x = x.BaseType) {
					foreach (MethodInfo c in x.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (c.Name == name && c.GetParameters ().Length == 0 && !c.IsGenericMethodDefinition) {
							mi = c;
							break;
						}
					}
					if (mi != null) break;
				}
				if (mi == null) return null;
				MethodInfo maker = typeof (Messages).GetMethod (mi.ReturnType == typeof (void) ? "Plain" : "Routine", BindingFlags.Static | BindingFlags.NonPublic);
				if (mi.ReturnType != typeof (void) && mi.ReturnType != typeof (IEnumerator)) {
					MethodInfo captured = mi;
					return b => StartIfRoutine (b, InvokeMethod (b, captured, null, false));
				}
				return (Action<MonoBehaviour>)maker.MakeGenericMethod (mi.DeclaringType).Invoke (null, new object[] { mi });
			}

			static Action<MonoBehaviour> Plain<T> (MethodInfo mi) where T : class {
				Action<T> d = (Action<T>)mi.CreateDelegate (typeof (Action<T>));
				return b => d (b as T);
			}

			static Action<MonoBehaviour> Routine<T> (MethodInfo mi) where T : class {
				Func<T, IEnumerator> d = (Func<T, IEnumerator>)mi.CreateDelegate (typeof (Func<T, IEnumerator>));
				return b => {
					IEnumerator e = d (b as T);
					if (e != null) b.StartCoroutine (e);
				};
			}
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]> ();

		// The most derived method of that name taking one argument (when one is given) or none.
		internal static MethodInfo FindMethod (Type type, string name, bool hasValue) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string> (type, name);
			MethodInfo[] found;
			if (!methodCache.TryGetValue (key, out found)) {
				found = new MethodInfo [2];
				for (Type x = type; x != null && x != typeof (object); x = x.BaseType) {
					foreach (MethodInfo m in x.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int n = m.GetParameters ().Length;
						if (n < 2 && found [n] == null) found [n] = m;
					}
				}
				methodCache [key] = found;
			}
			if (hasValue && found [1] != null) return found [1];
			return found [0] ?? found [1];
		}

		internal static object InvokeMethod (MonoBehaviour b, MethodInfo m, object value, bool hasValue) {
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters ();
			if (ps.Length == 1) {
				Type pt = ps [0].ParameterType;
				object a = hasValue ? value : null;
				if (a == null && pt.IsValueType) a = Activator.CreateInstance (pt);
				else if (a != null && !pt.IsInstanceOfType (a) && a is IConvertible && (pt.IsPrimitive || pt.IsEnum || pt == typeof (string))) {
					a = pt.IsEnum ? Enum.ToObject (pt, a) : Convert.ChangeType (a, pt, System.Globalization.CultureInfo.InvariantCulture);
				}
				args = new object[] { a };
			}
			try {
				object r = m.Invoke (b, args);
				return r;
			} catch (TargetInvocationException e) {
				LogException (e.InnerException ?? e);
			} catch (Exception e) {
				LogException (e);
			}
			return null;
		}

		internal static void Send (GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options) {
			if (go.destroyed) return;
			int received = 0;
			foreach (Component c in go.comps.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = FindMethod (b.GetType (), methodName, hasValue);
				if (m == null) continue;
				received++;
				StartIfRoutine (b, InvokeMethod (b, m, value, hasValue));
			}
			if (received == 0 && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		static void Call (MonoBehaviour b, Action<MonoBehaviour> a) {
			if (a == null) return;
			try {
				a (b);
			} catch (Exception e) {
				LogException (e);
			}
		}

		internal static void LogException (Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			if (e.StackTrace != null) Console.WriteLine (e.StackTrace);
		}
	}

	public class AsyncOperation : YieldInstruction {
		internal object scene;
		internal int frames;
		public bool allowSceneActivation = true;
		public float progress;
		public bool isDone;
	}
}

namespace UnityEngine.SceneManagement {

	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		readonly string m_name;

		internal Scene (string name) {
			m_name = name;
		}

		public string name { get { return m_name; } }
	}

	// Loads happen at the end of the frame (or at once between frames).
	public static class SceneManager {
		public static Action<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene (int sceneBuildIndex) {
			Engine.LoadScene (null, sceneBuildIndex);
		}

		public static void LoadScene (string sceneName) {
			Engine.LoadScene (sceneName, -1);
		}

		public static AsyncOperation LoadSceneAsync (string sceneName) {
			return Engine.LoadSceneAsync (sceneName, -1);
		}
	}
}
