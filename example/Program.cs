using System;
using System.IO;
using UnityEngine;

namespace Example {
	/// <summary>
	/// The start: runs the splash until it moves on to the intro, then obeys the commands typed on
	/// standard input, one a line, printing what each did.
	/// Arguments: [data folder] [seed]; the folder defaults to GAME_DATA_PATH or ~/.local/share/TowerGame.
	/// </summary>
	static class Program {
		static void Main (string[] args) {
			string dataPath = args.Length > 0 ? args [0] : Environment.GetEnvironmentVariable ("GAME_DATA_PATH");
			if (string.IsNullOrEmpty (dataPath))
				dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".local", "share", "TowerGame");
			int seed = args.Length > 1 ? int.Parse (args [1]) : 0;

			GameHost host = new GameHost (dataPath, seed);
			Console.WriteLine ("scene " + Engine.ActiveSceneName + ", data in " + dataPath);
			// The splash moves on by itself after its delay; give it at most ten seconds.
			while (Engine.ActiveSceneName != "Intro" && Time.time < 10)
				Engine.Step ();
			Console.WriteLine ("scene " + Engine.ActiveSceneName + " at time " + Time.time.ToString ("0.##", System.Globalization.CultureInfo.InvariantCulture));

			string line;
			while ((line = Console.ReadLine ()) != null) {
				if (line.Trim () == "")
					continue;
				Console.WriteLine ("> " + line);
				Console.Write (host.Execute (line));
			}
		}
	}
}
