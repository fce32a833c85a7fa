// Stand-ins for the AdMob plug-in and Unity Ads, which are ad services: no network and no real ads.
// They write to the console what an ad would do.
using System;
using UnityEngine;

public enum AdMobBanner { Banner }

public enum AdMobLocation { BottomCenter }

public static class AdMob
{
	internal static string interstitial;

	static string ForPlatform(string androidId, string iosId) => Application.platform == RuntimePlatform.IPhonePlayer ? iosId : androidId;

	public static void requestInterstital(string androidId, string iosId) => interstitial = ForPlatform(androidId, iosId);
	public static bool isInterstitalReady() => interstitial != null;

	public static void displayInterstital()
	{
		if (interstitial != null) Console.WriteLine("interstitial " + interstitial);
		interstitial = null;
	}

	public static void createBanner(string iosId, string androidId, AdMobBanner size, AdMobLocation location) => Console.WriteLine($"banner {ForPlatform(androidId, iosId)} created at {location}");
	public static void hideBanner(bool hide) => Console.WriteLine(hide ? "banner hidden" : "banner shown");
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static string gameId;

		public static void Initialize(string id) { gameId = id; Console.WriteLine("Unity Ads initialized with " + id); }
		public static bool IsReady() => gameId != null;
		public static void Show() => Console.WriteLine("Unity Ads video " + gameId);
	}
}
