// Stand-in for the ad network, which no registry serves: there is none here, so an ad is only announced.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool isSupported = true;
		public static bool allowPrecache;
		static bool initialized;

		public static void Initialize (string appId, bool testMode) {
			initialized = true;
		}

		public static bool isReady () {
			return initialized;
		}

		public static void Show (string zoneId, ShowOptions options) {
			Console.WriteLine ("ad: an ad would show here (" + (zoneId ?? "default placement") + ")");
			options.resultCallback (ShowResult.Skipped);
		}
	}

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}
}
