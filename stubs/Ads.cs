// Stand-ins for the ad SDKs (Unity Ads, Heyzap, AdMob), not their code: no network and nothing on
// screen. None is ready until the host or a test says so; each full-screen show is counted and
// written as a line, and the AdMob banners that are up can be read.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready;
		public static int shown;
		public static bool IsReady() => ready;
		public static void Show() { shown++; Console.WriteLine("ad: Unity Ads"); }
	}
}

namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public static bool available;
		public static int shown;
		public static bool isAvailable() => available;
		public static void show() { shown++; Console.WriteLine("ad: Heyzap interstitial"); }
	}

	public static class HZVideoAd
	{
		public static bool available;
		public static int shown;
		public static bool isAvailable() => available;
		public static void show() { shown++; Console.WriteLine("ad: Heyzap video"); }
	}
}

namespace admob
{
	public class Admob
	{
		static readonly Admob instance = new Admob();
		public readonly HashSet<string> banners = new HashSet<string>();
		public static Admob Instance() => instance;
		public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) { banners.Add(instanceName); }
		public void removeBanner(string instanceName) { banners.Remove(instanceName); }
	}

	public class AdSize { public static readonly AdSize MediumRectangle = new AdSize(); }

	public static class AdPosition { public const int TOP_LEFT = 1; }
}
