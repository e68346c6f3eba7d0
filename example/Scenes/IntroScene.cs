using UnityEngine;
using UnityEngine.UI;

namespace Example {
	/// <summary>
	/// Scene 1: the intro, with the tap-to-continue screen, its tip text and a spinning loader.
	/// The button on the screen calls TapToContinue.startGame (host: click Intro startGame).
	/// </summary>
	public static class IntroScene {
		public static void Build () {
			GameObject canvas = new GameObject ("Canvas");

			GameObject intro = new GameObject ("Intro");
			intro.transform.SetParent (canvas.transform);
			TapToContinue tap = intro.AddComponent<TapToContinue> ();

			GameObject tip = new GameObject ("TipText");
			tip.transform.SetParent (canvas.transform);
			tap.textIntro = tip.AddComponent<Text> ();
			tap.textIntro.text = "Toca para continuar";

			GameObject loader = new GameObject ("Loader");
			loader.transform.SetParent (canvas.transform);
			loader.AddComponent<Loader> ();
		}
	}
}
