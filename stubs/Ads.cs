// Stand-in for the ad services, which are not rebuilt: Unity Ads (UnityEngine.Advertisements) and
// allAds, the app's ad manager. No ad is ever shown. By default no ad is ready; only a test's own
// call may ready one and say how it ends.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		/// <summary>
		/// How the ready ad ends when shown; null while no ad is ready. Only a test sets it.
		/// </summary>
		public static ShowResult? readyAd;

		public static bool IsReady (string zone) { return readyAd != null; }

		public static void Show (string zone, ShowOptions options)
		{
			ShowResult result = readyAd.Value;
			readyAd = null;
			options.resultCallback (result);
		}
	}
}

/// <summary>
/// The app's ad manager: each call logs that an ad was asked for and keeps its name in asked.
/// </summary>
public static class allAds
{
	/// <summary>
	/// Placeholders for the app's store id and the maker's store page.
	/// </summary>
	public const string PACKAGE_NAME = "com.example.game";
	public const string MORE_APPS_URL = "https://example.com/more-apps";
	public static string asked;

	public static void chartboostAdsInter () { Ask ("chartboostAdsInter"); }
	public static void unityAdsWLeadbolt () { Ask ("unityAdsWLeadbolt"); }
	public static void adMobIntWithUnity () { Ask ("adMobIntWithUnity"); }
	public static void unityAds () { Ask ("unityAds"); }

	static void Ask (string ad)
	{
		Debug.Log ("ad asked for: " + ad);
		asked = ad;
	}
}
