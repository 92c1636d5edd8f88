// Stand-ins for the ad services the game calls: the Google Mobile Ads demo script, Unity Ads
// (UnityEngine.Advertisements) and Chartboost. Ads are not rebuilt: each only logs that an ad was shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void ShowInterstitial() => Debug.Log("Google interstitial shown");
}

public static class Chartboost {
	public static void showInterstitial(string location) => Debug.Log("Chartboost interstitial shown at " + location);
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() => true;
		public static void Show() => Debug.Log("Unity ad shown");
	}
}
