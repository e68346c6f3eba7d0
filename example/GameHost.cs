/*
 * Builds the engine's five scenes, then turns text commands into engine calls and returns whatever
 * was printed while each one ran. Execute captures the console and reports sounds and errors; Run
 * splits the line into words and dispatches on the first one. Need, FindType and Convert turn
 * names and text into objects, component types and typed values through reflection, and Show,
 * Tower and Value print state. Commands that change game state call Engine.Step afterwards, so
 * scripts react before the next command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example {
	/// <summary>
	/// Runs the game on the engine stand-in and obeys one command a line, returning what it printed
	/// (the command's own lines and whatever the scripts printed meanwhile).
	/// </summary>
	public class GameHost {

		/// <summary>
		/// Invariant culture makes numbers parse and print with '.' on any machine locale, so "wait
		/// 1.5" means the same everywhere.
		/// </summary>
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		/// <summary>
		/// Scene indices 0 to 4 registered here are the numbers that "load" accepts, and loading
		/// index 0 starts on the splash.
		/// </summary>
		public GameHost (string dataPath, int seed) {
			Engine.Reset ();
			Directory.CreateDirectory (dataPath);
			Engine.PersistentDataPath = dataPath;
			// The same seed repeats the same random sequence, so a command script replays
			// identically.
			UnityEngine.Random.InitState (seed);
			Engine.RegisterScene (0, "Splash", SplashScene.Build);
			Engine.RegisterScene (1, "Intro", IntroScene.Build);
			Engine.RegisterScene (2, "Map", MapScene.Build);
			Engine.RegisterScene (3, "LoadingGame", LoadingGameScene.Build);
			Engine.RegisterScene (4, "Game", GameScene.Build);
			UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		}

		/// <summary>
		/// Console.Out is swapped, so script output written during the command is captured too;
		/// finally restores it even when the command throws.
		/// </summary>
		public string Execute (string line) {
			TextWriter old = Console.Out;
			StringWriter output = new StringWriter ();
			Console.SetOut (output);
			// Cleared first so only sounds played during this command are listed after it.
			AudioSource.ClipsPlayedAtPoint.Clear ();
			try {
				Run (line.Trim ());
				foreach (AudioClip sound in AudioSource.ClipsPlayedAtPoint)
					Console.WriteLine ("sound played: " + sound.name);
			} catch (Exception e) {
				// Reflection calls from click and add wrap a script's exception in
				// TargetInvocationException; unwrapping shows the script's own error.
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				// ArgumentException carries the host's own messages, so "error: no object Foo"
				// prints bare; others keep the type, e.g. "error: NullReferenceException: ...".
				Console.WriteLine ("error: " + (e is ArgumentException ? "" : e.GetType ().Name + ": ") + e.Message);
			} finally {
				Console.SetOut (old);
			}
			return output.ToString ();
		}

		void Run (string line) {
			// A null separator splits on any whitespace, and RemoveEmptyEntries merges runs of it;
			// a missing word throws IndexOutOfRangeException, which Execute reports as an error
			// line.
			string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return;
			switch (w [0]) {
			case "wait":
				Engine.Run (float.Parse (w [1], inv));
				Console.WriteLine ("waited " + w [1] + " s; scene " + Engine.ActiveSceneName + ", time " + Num (Time.time));
				break;
			case "load":
				int index;
				// A number loads by build index and anything else by name, so "load 2" and "load
				// Map" reach the same scene.
				if (int.TryParse (w [1], out index))
					UnityEngine.SceneManagement.SceneManager.LoadScene (index);
				else
					UnityEngine.SceneManagement.SceneManager.LoadScene (w [1]);
				Console.WriteLine ("loaded scene " + Engine.ActiveSceneName);
				break;
			case "click":
				Click (Need (w [1]), w [2], w.Skip (3).ToArray ());
				Engine.Step ();
				break;
			case "set":
				// The value is the raw rest of the line, so it may hold spaces: "set Hud Text.text
				// Hello world" sets "Hello world".
				Set (Need (w [1]), w [2], Rest (line, 3));
				Engine.Step ();
				break;
			case "touch":
				Touch (w);
				Engine.Step ();
				break;
			case "release":
				EasyTouch.HostRelease ();
				Console.WriteLine ("released");
				Engine.Step ();
				break;
			case "gui":
				// nth picks the nth control with that label, counting from 1; the count is echoed
				// only when above 1.
				int nth = w.Length > 2 ? int.Parse (w [2]) : 1;
				Console.WriteLine ((Engine.ClickGui (w [1], nth) ? "clicked gui " : "no control ") + w [1] + (nth > 1 ? " " + nth : ""));
				break;
			case "focus":
				Engine.SetFocus (bool.Parse (w [1]));
				Console.WriteLine ("focus " + w [1]);
				break;
			case "pause":
				Engine.SetPause (bool.Parse (w [1]));
				Console.WriteLine ("pause " + w [1]);
				break;
			case "add":
				GameObject go = Need (w [1]);
				Type type = FindType (w [2]);
				// The component type is known only at runtime, so the generic AddComponent<T>
				// definition is found and closed over it by reflection.
				typeof (GameObject).GetMethods ().First (m => m.Name == "AddComponent" && m.IsGenericMethodDefinition).MakeGenericMethod (type).Invoke (go, null);
				Console.WriteLine ("added " + type.Name + " to " + go.name);
				Engine.Step ();
				break;
			case "show":
				Show (Need (w [1]));
				break;
			case "tower":
				Tower ();
				break;
			default:
				Console.WriteLine ("error: unknown command " + w [0]);
				break;
			}
		}

		/// <summary>
		/// Each pass cuts at the next space or tab and trims what follows; with words 3, "set A B.c
		/// x y" becomes "x y".
		/// </summary>
		static string Rest (string line, int words) {
			string rest = line;
			for (int i = 0; i < words; i++)
				rest = rest.Substring (rest.IndexOfAny (new char[]{' ', '\t'})).TrimStart ();
			return rest;
		}

		static GameObject Need (string name) {
			GameObject go = Engine.Find (name);
			if (go == null)
				throw new ArgumentException ("no object " + name);
			return go;
		}

		/// <summary>
		/// The game scripts' assembly is searched before the engine's, and the first Component type
		/// with that simple name wins.
		/// </summary>
		static Type FindType (string name) {
			foreach (Assembly a in new Assembly[]{typeof (TowerControll).Assembly, typeof (GameObject).Assembly}) {
				foreach (Type t in a.GetTypes ()) {
					if (t.Name == name && typeof (Component).IsAssignableFrom (t))
						return t;
				}
			}
			throw new ArgumentException ("no component type " + name);
		}

		/// <summary>
		/// Enums parse case-insensitively; vectors take "1,2" or "1,2,3", with z set to 0 when
		/// absent; other types go through ChangeType with invariant culture.
		/// </summary>
		static object Convert (string s, Type t) {
			if (t == typeof (string))
				return s;
			if (t.IsEnum)
				return Enum.Parse (t, s, true);
			if (t == typeof (bool))
				return bool.Parse (s);
			if (t == typeof (Vector3) || t == typeof (Vector2)) {
				float[] v = s.Split (',').Select (x => float.Parse (x, inv)).ToArray ();
				Vector3 vector = new Vector3 (v [0], v [1], v.Length > 2 ? v [2] : 0f);
				return t == typeof (Vector2) ? (object)(Vector2)vector : vector;
			}
			return System.Convert.ChangeType (s, t, inv);
		}

		static void Click (GameObject go, string method, string[] args) {
			// Private methods count too; the first method in component order matching both name
			// and argument count is called, and its line prints before the call, so the method's
			// own output follows it.
			foreach (Component c in go.GetComponents<MonoBehaviour> ()) {
				foreach (MethodInfo m in c.GetType ().GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
					ParameterInfo[] ps = m.GetParameters ();
					if (m.Name != method || ps.Length != args.Length)
						continue;
					object[] values = new object[args.Length];
					for (int i = 0; i < args.Length; i++)
						values [i] = Convert (args [i], ps [i].ParameterType);
					Console.WriteLine ("clicked " + go.name + ": " + c.GetType ().Name + "." + method + "(" + string.Join (", ", args) + ")");
					m.Invoke (c, values);
					return;
				}
			}
			Console.WriteLine ("error: no method " + method + " with " + args.Length + " arguments on " + go.name);
		}

		static void Set (GameObject go, string target, string value) {
			// The target is "Component.member"; only the first component with that type name is
			// set, and a field is tried before a property.
			string[] parts = target.Split ('.');
			foreach (Component c in go.GetComponents<Component> ()) {
				if (c.GetType ().Name != parts [0])
					continue;
				BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				FieldInfo f = c.GetType ().GetField (parts [1], flags);
				if (f != null) {
					f.SetValue (c, Convert (value, f.FieldType));
				} else {
					PropertyInfo p = c.GetType ().GetProperty (parts [1], flags);
					if (p == null)
						throw new ArgumentException ("no field " + parts [1] + " on " + parts [0]);
					p.SetValue (c, Convert (value, p.PropertyType));
				}
				Console.WriteLine ("set " + go.name + " " + target + " = " + value);
				return;
			}
			Console.WriteLine ("error: no component " + parts [0] + " on " + go.name);
		}

		static void Touch (string[] w) {
			int row, col;
			// Exactly two integers address a tower cell, so "touch 0 3" touches blockGrid[0,3];
			// anything else is taken as an object name.
			if (w.Length == 3 && int.TryParse (w [1], out row) && int.TryParse (w [2], out col)) {
				TowerControll tower = FindTower ();
				GameObject block = tower.blockGrid [row, col];
				EasyTouch.HostTouch (block);
				Console.WriteLine ("touched block " + row + "," + col + " (" + block.name + ")");
			} else {
				GameObject go = Need (w [1]);
				EasyTouch.HostTouch (go);
				Console.WriteLine ("touched " + go.name);
			}
		}

		/// <summary>
		/// Skips a TowerControll whose blockGrid is still null, so a tower is found only once its
		/// grid exists.
		/// </summary>
		static TowerControll FindTower () {
			foreach (GameObject go in Engine.Objects) {
				TowerControll t = go.GetComponent<TowerControll> ();
				if (t != null && t.blockGrid != null)
					return t;
			}
			throw new InvalidOperationException ("no tower");
		}

		// show: active state, children, then each component with the values a tester looks at.
		static void Show (GameObject go) {
			Console.WriteLine (go.name + (go.activeSelf ? " active" : " inactive") + (go.activeInHierarchy ? "" : " (hidden)")
				+ ", children: " + (go.transform.childCount == 0 ? "none" : string.Join (", ", go.transform.Cast<Transform> ().Select (t => t.name))));
			foreach (Component c in go.GetComponents<Component> ()) {
				Type t = c.GetType ();
				// Components from the game's own assembly list every public instance field; other
				// components print only those listed names they expose as a property or field.
				if (t.Assembly == typeof (TowerControll).Assembly) {
					Console.WriteLine ("  " + t.Name + (((Behaviour)c).enabled ? "" : " (disabled)"));
					foreach (FieldInfo f in t.GetFields (BindingFlags.Public | BindingFlags.Instance))
						Console.WriteLine ("    " + f.Name + " = " + Value (f.GetValue (c)));
					continue;
				}
				string line = "  " + t.Name;
				foreach (string name in new string[]{"enabled", "text", "sprite", "fillAmount", "value", "position", "localScale", "sizeDelta", "eulerAngles", "sharedMaterial", "enableEmission", "isPlaying"}) {
					PropertyInfo p = t.GetProperty (name);
					FieldInfo f = t.GetField (name);
					if (p != null)
						line += " " + name + "=" + Value (p.GetValue (c));
					else if (f != null)
						line += " " + name + "=" + Value (f.GetValue (c));
				}
				Console.WriteLine (line);
			}
		}

		static string Num (float f) {
			return f.ToString ("0.###", inv);
		}

		static string Value (object v) {
			// The engine's own equality check comes first, so an object it treats as null prints
			// "null" instead of reaching the name branches.
			if (v is UnityEngine.Object && ((UnityEngine.Object)v) == null)
				return "null";
			if (v is Material)
				return ((Material)v).name + " offset " + ((Material)v).mainTextureOffset;
			if (v is Component)
				return ((Component)v).name + " (" + v.GetType ().Name + ")";
			if (v is UnityEngine.Object)
				return ((UnityEngine.Object)v).name;
			if (v == null)
				return "null";
			if (v is string)
				return "\"" + v + "\"";
			if (v is float)
				return Num ((float)v);
			if (v is double)
				return ((double)v).ToString ("0.###", inv);
			// A multidimensional array shows only its shape, e.g. [26x30]; other collections show
			// their count and at most eight items.
			if (v is Array && ((Array)v).Rank > 1)
				return "[" + string.Join ("x", Enumerable.Range (0, ((Array)v).Rank).Select (r => ((Array)v).GetLength (r))) + "]";
			if (v is Hashtable)
				return "{" + ((Hashtable)v).Count + " keys}";
			if (v is ICollection) {
				List<string> items = ((IEnumerable)v).Cast<object> ().Take (8).Select (Value).ToList ();
				int count = ((ICollection)v).Count;
				return "[" + count + "] " + string.Join (", ", items) + (count > 8 ? ", ..." : "");
			}
			return System.Convert.ToString (v, inv);
		}

		// tower: one line a row, top row first; a cell is colour (- static material), o open or c closed,
		// S when static, @ when a character stands there; then the characters.
		static void Tower () {
			TowerControll tower = FindTower ();
			GameObject[,] grid = tower.blockGrid;
			List<NPC> npcs = Engine.Objects.Select (o => o.GetComponent<NPC> ()).Where (n => n != null && n.gameObject.activeInHierarchy).ToList ();
			Console.WriteLine ("tower " + grid.GetLength (0) + " rows x " + grid.GetLength (1) + " columns (colour, o open / c closed, S static, @ character)");
			// Rows print top first; a cell such as "2oS@" is colour 2, open, static, with a
			// character there, and "x" marks an empty slot.
			for (int r = grid.GetLength (0) - 1; r >= 0; r--) {
				string line = "row " + r.ToString ("00") + ":";
				for (int c = 0; c < grid.GetLength (1); c++) {
					GameObject go = grid [r, c];
					Block b = go == null ? null : go.GetComponent<Block> ();
					string cell = b == null ? "x" : (b.color < 0 ? "-" : b.color.ToString ()) + (b.open ? "o" : "c") + (b.staticBlock ? "S" : "");
					if (npcs.Any (n => n.ren == r && n.col == c))
						cell += "@";
					line += " " + cell.PadRight (3);
				}
				Console.WriteLine (line.TrimEnd ());
			}
			foreach (NPC n in npcs)
				Console.WriteLine ("character " + n.name + " " + n.typeNpc + " at row " + n.ren + " col " + n.col);
		}
	}
}
