// Stand-in for the Heyzap ads SDK (Heyzap): a rewarded video is ready after a fetch once the SDK has started, and a showing uses it up.
using System;
using UnityEngine;

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static string publisherId;

		static HeyzapAds() { Host.OnReset += () => publisherId = null; }

		public static void Start(string publisherId, int options) { HeyzapAds.publisherId = publisherId; }
	}

	public static class HZIncentivizedAd {
		static bool fetched;
		public static int shown;

		static HZIncentivizedAd() { Host.OnReset += () => { fetched = false; shown = 0; }; }

		public static void Fetch() { fetched = true; }
		public static bool IsAvailable() { return fetched && HeyzapAds.publisherId != null; }

		public static void Show() {
			if (IsAvailable()) {
				fetched = false;
				shown++;
				Console.WriteLine("A rewarded video ad plays");
			}
		}
	}
}
