using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests {
	/// <summary>
	/// Starts the game on the host with a fresh save folder, as a player would start it, and runs
	/// host commands on it.
	/// </summary>
	public abstract class HostTest : IDisposable {

		protected readonly GameHost host;
		protected readonly string dataPath;

		protected HostTest () {
			dataPath = Path.Combine (Path.GetTempPath (), "towergame-tests", Guid.NewGuid ().ToString ("N"));
			host = new GameHost (dataPath, 1);
		}

		/// <summary>Runs each line as a host command and returns all that they printed.</summary>
		protected string Run (params string[] lines) {
			string output = "";
			foreach (string line in lines)
				output += host.Execute (line);
			return output;
		}

		protected static T Find<T> (string name) where T : Component {
			return Engine.Find (name).GetComponent<T> ();
		}

		public void Dispose () {
			Engine.Reset ();
			try {
				Directory.Delete (dataPath, true);
			} catch (IOException) {
			}
		}
	}
}
