// Stand-ins for the ad services (Unity Ads, the publisher's CytarenSdk, chart_Ads) and the platform sign-in
// (Social.localUser). No ad is served: each logs what it would show, and a rewarded video counts as watched.
// The sign-in never signs in.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement { }
}

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
	}

	public class LocalUser
	{
		public bool authenticated { get { return false; } }
		public string userName { get { return ""; } }
		public void Authenticate(Action<bool> callback) { callback(false); }
	}
}

public class CytarenSdk
{
	public static CytarenSdk Instance;

	public static void PlayVideo(Action onRewarded)
	{
		Debug.Log("ad: rewarded video (not served here, counted as watched)");
		onRewarded();
	}

	public void ShowInterstitial() { Debug.Log("ad: interstitial (not served here)"); }
}

public class chart_Ads
{
	public static chart_Ads chart_AdsInstance;

	public void ShowAds() { Debug.Log("ad: chart_Ads (not served here)"); }
}
