// Stands in for the Unity Ads, Google Mobile Ads and Chartboost SDKs. A plain stand-in, not the product.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported => true;
		public static bool isInitialized { get; set; }
		public static ShowResult nextResult = ShowResult.Finished;

		public static void Initialize(string gameId, bool testMode) {
			isInitialized = true;
			Debug.Log("Unity Ads: initialized " + gameId + (testMode ? " in test mode" : ""));
		}

		public static bool IsReady() => isInitialized;

		public static bool IsReady(string placementId) => isInitialized;

		public static void Show(string placementId) => Show(placementId, null);

		public static void Show(string placementId, ShowOptions options) {
			Debug.Log("Unity Ads: showing " + placementId);
			ShowResult r = nextResult;
			nextResult = ShowResult.Finished;
			options?.resultCallback?.Invoke(r);
		}
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult { Failed, Skipped, Finished }
}

namespace GoogleMobileAds.Api {
	public class InterstitialAd {
		string id;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			id = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = !string.IsNullOrEmpty(id);
			Debug.Log(loaded ? "AdMob: loaded interstitial " + id : "AdMob: no ad unit id, nothing loaded");
		}

		public bool IsLoaded() => loaded;

		public void Show() {
			if (loaded) Debug.Log("AdMob: showing interstitial " + id);
			loaded = false;
		}

		public void Destroy() {
			loaded = false;
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() => new AdRequest();
		}
	}
}

namespace ChartboostSDK {
	public class CBLocation {
		string name;
		CBLocation(string name) {
			this.name = name;
		}
		public override string ToString() => name;
		public static CBLocation Default = new CBLocation("Default");
	}

	public static class Chartboost {
		static bool autoCache;
		// When a fetch is (or will be) done; null while nothing is cached or fetching.
		static float? inter, more;

		public static void setAutoCacheAds(bool autoCacheAds) {
			autoCache = autoCacheAds;
		}

		public static void cacheInterstitial(CBLocation location) {
			inter ??= Time.unscaledTime + 1;
		}

		public static bool hasInterstitial(CBLocation location) => inter <= Time.unscaledTime;

		public static void showInterstitial(CBLocation location) {
			if (hasInterstitial(location)) {
				Debug.Log("Chartboost: showing interstitial at " + location);
				inter = null;
				if (autoCache) cacheInterstitial(location);
			} else {
				Debug.Log("Chartboost: no interstitial cached at " + location);
			}
		}

		public static void cacheMoreApps(CBLocation location) {
			more ??= Time.unscaledTime + 1;
		}

		public static void showMoreApps(CBLocation location) {
			if (more <= Time.unscaledTime) {
				Debug.Log("Chartboost: showing more apps at " + location);
				more = null;
			} else {
				Debug.Log("Chartboost: no more apps cached at " + location);
			}
		}
	}
}
