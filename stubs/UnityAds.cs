// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): ads are always supported and are
// ready once initialized, and Show plays the ad at once as a viewer who watched it to the end, so the
// result callback gets ShowResult.Finished. Every call is printed.
namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		public static bool isSupported {
			get { return true; }
		}

		static bool initialized;

		public static bool IsReady (string placementId) {
			return initialized;
		}

		public static void Initialize (string gameId) {
			initialized = true;
			Debug.Log ("Unity Ads: initialized with game id " + gameId);
		}

		public static void Show (string placementId, ShowOptions options) {
			Debug.Log ("Unity Ads: shown " + placementId + ", watched to the end");
			if (options != null && options.resultCallback != null) {
				options.resultCallback (ShowResult.Finished);
			}
		}
	}
}
