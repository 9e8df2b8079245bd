// Stand-in for the ads SDK (AMEvents.Ad, AppodealAds.Unity.Api): nothing is loaded until the host's part says so;
// showing a loaded ad raises its events at once and unloads it.
using System;

namespace AMEvents
{
	public static class Ad
	{
		public static event Action CrossClicked;

		// Shows or hides the banner's close cross; nothing is drawn.
		public static void EnableCross(bool enable) { }

		// Host side: forgets loaded ads, the banner state and every subscriber (between runs).
		public static void Reset()
		{
			CrossClicked = null;
			Banner.disabled = false;
			Interstitial.Clear();
			RewardedVideo.Clear();
		}

		public static class Banner
		{
			internal static bool disabled;
			public static void DisableAd() => disabled = true;
			public static bool IsAdDisabled() => disabled;
		}

		public static class Interstitial
		{
			static bool loaded;
			public static event Action Impression, VideoImpression, Finished, VideoFinished, VideoLoaded;

			public static bool IsVideoLoaded() => loaded;

			public static void ShowInterstitial()
			{
				if (!loaded) return;
				loaded = false;
				Impression?.Invoke();
				VideoImpression?.Invoke();
				Finished?.Invoke();
				VideoFinished?.Invoke();
			}

			// Host side: an interstitial has loaded.
			public static void Load()
			{
				loaded = true;
				VideoLoaded?.Invoke();
			}

			internal static void Clear() { loaded = false; Impression = VideoImpression = Finished = VideoFinished = VideoLoaded = null; }
		}

		public static class RewardedVideo
		{
			static bool loaded;
			public static event Action Ready, Closed;
			public static event Action<int> Success;

			public static bool IsRewardedVideoReady() => loaded;

			// Watched to the end: one reward, then closed.
			public static void ShowRewardedVideo()
			{
				if (!loaded) return;
				loaded = false;
				Success?.Invoke(1);
				Closed?.Invoke();
			}

			// Host side: a rewarded video has loaded.
			public static void Load()
			{
				loaded = true;
				Ready?.Invoke();
			}

			internal static void Clear() { loaded = false; Ready = Closed = null; Success = null; }
		}
	}
}

namespace AppodealAds.Unity.Api
{
	// The game only imports this namespace.
	public static class Appodeal { }
}
