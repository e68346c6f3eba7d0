// Stand-in for the Unity engine: the plain holders the scripts use (inspector attributes,
// UnityEvent, Material, Sprite, Renderer, Camera, Animator, audio, ParticleSystem, immediate-mode
// GUI). Nothing is drawn or heard; most keep the state the scripts set so the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class Sprite : Object {
	}

	// Colours and texture offsets by shader property name ("_Color", "_MainTex"). A new material's
	// _Color is white, as with the default shader.
	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		// The renderer that made this copy for itself (Renderer.material).
		internal Renderer owner;

		public Material () {
			colors ["_Color"] = Color.white;
		}

		public Material (Material source) {
			name = source.name;
			foreach (KeyValuePair<string, Color> kv in source.colors) colors [kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Vector2> kv in source.offsets) offsets [kv.Key] = kv.Value;
		}

		public Color color {
			set { SetColor ("_Color", value); }
		}

		public Vector2 mainTextureOffset {
			get { return GetTextureOffset ("_MainTex"); }
		}

		public void SetColor (string propertyName, Color value) {
			colors [propertyName] = value;
		}

		public Color GetColor (string propertyName) {
			Color c;
			return colors.TryGetValue (propertyName, out c) ? c : Color.clear;
		}

		public void SetTextureOffset (string propertyName, Vector2 value) {
			offsets [propertyName] = value;
		}

		public Vector2 GetTextureOffset (string propertyName) {
			Vector2 v;
			return offsets.TryGetValue (propertyName, out v) ? v : Vector2.zero;
		}
	}

	// material gives this renderer its own copy of the shared material the first time it is read
	// (and again after another material is assigned, or in a copy made by Instantiate);
	// sharedMaterial is the one in use.
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material {
			get {
				if (sharedMaterial != null && !ReferenceEquals (sharedMaterial.owner, this)) {
					Material copy = new Material (sharedMaterial);
					copy.name = sharedMaterial.name + " (Instance)";
					copy.owner = this;
					sharedMaterial = copy;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	// Camera.main: the first enabled camera on an active object tagged "MainCamera".
	public class Camera : Behaviour {
		public static Camera main {
			get {
				foreach (GameObject go in Engine.Objects) {
					if (go != null && go.activeInHierarchy && go.tag == "MainCamera") {
						Camera c = go.GetComponent<Camera> ();
						if (c != null && c.enabled) return c;
					}
				}
				return null;
			}
		}
	}

	// No animation runs; SetBool keeps each parameter so the state can be looked at.
	public class Animator : Behaviour {
		public float speed = 1f;
		// Kept for the running object only: a copy starts with no parameters set.
		[NonSerialized] public Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}
	}

	public class AudioClip : Object {
	}

	// No sound: a source plays from Play until Stop. PlayClipAtPoint plays nothing; it keeps the
	// clip in LastClipAtPoint and adds it to ClipsPlayedAtPoint, which the host shows and clears.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		[NonSerialized] bool playing;

		public static AudioClip LastClipAtPoint;
		public static readonly List<AudioClip> ClipsPlayedAtPoint = new List<AudioClip> ();

		public bool isPlaying {
			get { return playing; }
		}

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			LastClipAtPoint = clip;
			ClipsPlayedAtPoint.Add (clip);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
			LastClipAtPoint = clip;
			ClipsPlayedAtPoint.Add (clip);
		}
	}

	// No particles: keeps whether it emits and whether it plays.
	public class ParticleSystem : Component {
		[SerializeField] bool emissionEnabled = true;
		[NonSerialized] bool playing;

		public bool enableEmission {
			get { return emissionEnabled; }
			set { emissionEnabled = value; }
		}

		public bool isPlaying {
			get { return playing; }
		}

		public void Play (bool withChildren) {
			if (withChildren) {
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem> ()) ps.playing = true;
			} else {
				playing = true;
			}
		}
	}

	public class GUIStyle {
		public string name = "";

		public GUIStyle () {
		}

		public GUIStyle (string name) {
			this.name = name;
		}
	}

	public class GUISkin : Object {
		public GUIStyle button = new GUIStyle ("button");
		public GUIStyle toggle = new GUIStyle ("toggle");
		public GUIStyle label = new GUIStyle ("label");

		// The style of that name, or an empty style when the skin has none.
		public GUIStyle GetStyle (string styleName) {
			foreach (GUIStyle s in new GUIStyle [] { button, toggle, label }) {
				if (string.Equals (s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			}
			return new GUIStyle ();
		}
	}

	// Immediate-mode controls. The host's click (Engine.ClickGui) waits in pendingClick for the
	// next OnGUI pass only; the control of that label that comes after pendingSkip others takes it.
	public static class GUI {
		internal static string pendingClick;
		internal static int pendingSkip;
		static GUISkin current;
		static readonly GUISkin builtin = new GUISkin ();

		// Setting null goes back to the built-in skin.
		public static GUISkin skin {
			get { return current != null ? current : builtin; }
			set { current = value; }
		}

		static bool TakeClick (string text) {
			if (pendingClick != null && pendingClick == text && pendingSkip-- == 0) {
				pendingClick = null;
				return true;
			}
			return false;
		}

		public static bool Toggle (Rect position, bool value, string text) {
			return TakeClick (text) ? !value : value;
		}

		public static bool Toggle (Rect position, bool value, string text, GUIStyle style) {
			return Toggle (position, value, text);
		}
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	// Listeners run in the order they were added. Listeners added from code are not serialized.
	[Serializable]
	public class UnityEvent {
		[NonSerialized] List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			listeners.Add (call);
		}

		public void RemoveAllListeners () {
			listeners.Clear ();
		}

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray ()) call ();
		}
	}
}
