// Stand-ins for the ad SDKs (AdMob, Unity Ads, Heyzap, StartApp, AppLovin). No network: each keeps
// whether it has an interstitial loaded and prints what it shows or removes.
using System.Collections.Generic;
using UnityEngine;

static class Ad {
	// Shows the network's interstitial when one is loaded; answers the loaded state after it.
	public static bool Show (string network, bool loaded) {
		Engine.Print (network + (loaded ? " interstitial shows" : " has no interstitial loaded"));
		return false;
	}
}

namespace admob {
	public enum AdPosition { BOTTOM_CENTER, TOP_RIGHT }

	public class AdSize {
		public static AdSize Banner = new AdSize (320, 50);
		public int width, height;
		public AdSize (int width, int height) { this.width = width; this.height = height; }
	}

	public class Admob {
		static Admob instance = new Admob ();
		public bool interstitialLoaded;
		public HashSet<string> banners = new HashSet<string> ();

		public static Admob Instance () { return instance; }
		public void initAdmob (string bannerID, string interstitialID) {}
		public void loadInterstitial () { interstitialLoaded = true; }
		public bool isInterstitialReady () { return interstitialLoaded; }
		public void showInterstitial () { interstitialLoaded = Ad.Show ("AdMob", interstitialLoaded); }
		public void loadRewardedVideo (string id) {}
		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string instanceName) {
			if (banners.Add (instanceName)) Engine.Print ("AdMob banner " + instanceName + " shows at " + position);
		}
		public void showNativeBannerRelative (AdSize size, AdPosition position, int marginY, string nativeID, string instanceName) {
			showBannerRelative (size, position, marginY, instanceName);
		}
		public void removeNativeBanner (string instanceName) {
			if (banners.Remove (instanceName)) Engine.Print ("AdMob banner " + instanceName + " removed");
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool loaded;
		/// <summary>
		/// Ready as soon as it is initialized in this stub, unlike the Unity Ads SDK, which reports
		/// ready only once an ad has downloaded.
		/// </summary>
		public static void Initialize (string gameId) { loaded = true; }
		public static bool IsReady () { return loaded; }
		public static void Show () { loaded = Ad.Show ("Unity Ads", loaded); }
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start (string publisherId, int flags) {}
	}

	public static class HZInterstitialAd {
		public static bool loaded;
		public static void Fetch () { loaded = true; }
		public static bool IsAvailable () { return loaded; }
		public static void Show () { loaded = Ad.Show ("Heyzap", loaded); }
	}
}

namespace StartApp {
	public static class StartAppWrapper {
		public static bool loaded;
		public static void init () {}
		public static void loadAd () { loaded = true; }
		public static void showAd () { loaded = Ad.Show ("StartApp", loaded); }
		// Shows the loaded ad for the back key; false when there is none.
		public static bool onBackPressed (string gameObjectName) {
			if (!loaded) return false;
			showAd ();
			return true;
		}
	}
}

public static class AppLovin {
	public static bool loaded;
	public static void SetSdkKey (string key) {}
	public static void InitializeSdk () {}
	public static void PreloadInterstitial () { loaded = true; }
	public static void ShowInterstitial () { loaded = Ad.Show ("AppLovin", loaded); }
}
