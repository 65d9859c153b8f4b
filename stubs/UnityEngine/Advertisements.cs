// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): shows no ad. Ready once
// initialized; a shown ad is printed, and a video reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		internal static bool initialized;

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady (string placementId = null) {
			return initialized;
		}

		public static void Show () {
			Console.WriteLine ("Advertisement.Show");
		}

		public static void Show (string placementId, ShowOptions options) {
			Console.WriteLine ("Advertisement.Show " + placementId);
			options.resultCallback (ShowResult.Finished);
		}
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult { Failed, Skipped, Finished }
}
