// Stand-ins for three ad SDKs (Google Mobile Ads, Unity Ads, Heyzap), with no ad network behind
// them: every AdMob load fails with a no-fill message, Unity Ads and Heyzap never have an ad ready.
// Each call prints what it did. A test may make one ad ready by setting the private flag.
using System;
using UnityEngine;

#pragma warning disable CS0067 // events the SDK has and this stand-in never raises

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public static class MobileAds
	{
		public static void Initialize(string appId) { Host.Print("[AdMob] initialised with " + appId); }
	}

	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd instance;
		bool loaded;

		public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Host.Print("[AdMob] rewarded video requested for " + adUnitId);
			// When a test has set the flag, no event follows, whereas the real SDK raises
			// OnAdLoaded after a successful load.
			if (!loaded)
				Host.Later(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }));
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			// The reward is fixed at type "reward" and amount 1, whereas the real SDK reports the
			// reward set up for the ad unit.
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		readonly string unit;

		public InterstitialAd(string adUnitId) { unit = adUnitId; }

		public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request)
		{
			Host.Print("[AdMob] interstitial requested for " + unit);
			Host.Later(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }));
		}

		public bool IsLoaded() { return false; }
		public void Show() { }
		public void Destroy() { Host.Print("[AdMob] interstitial destroyed"); }
	}

	public class BannerView
	{
		readonly string unit;
		bool shown;

		/// <summary>
		/// Size and position are ignored here, while the real SDK uses them to size and place the
		/// banner.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unit = adUnitId; }

		public void LoadAd(AdRequest request) { Host.Print("[AdMob] banner requested for " + unit); }
		public void Show() { Shown(true); }
		public void Hide() { Shown(false); }

		void Shown(bool value)
		{
			if (shown != value)
				Host.Print("[AdMob] banner " + (value ? "shown" : "hidden"));
			shown = value;
		}

		public void Destroy() { Host.Print("[AdMob] banner destroyed"); }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		internal static bool ready;

		public static bool isInitialized { get; internal set; }

		public static void Initialize(string gameId)
		{
			isInitialized = true;
			Host.Print("[UnityAds] initialised with " + gameId);
		}

		public static bool IsReady() { return ready; }

		public static void Show() { Show(null, null); }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Host.Print("[UnityAds] show " + (placementId ?? "video") + (ready ? "" : ": not ready"));
			bool watched = ready;
			ready = false;
			showOptions?.resultCallback?.Invoke(watched ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherId, int options) { Host.Print("[Heyzap] started with " + publisherId); }
	}

	public static class HZInterstitialAd
	{
		internal static bool available;

		public static void Fetch() { Host.Print("[Heyzap] interstitial fetch: no fill"); }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			available = false;
			Host.Print("[Heyzap] interstitial shown");
		}
	}
}
