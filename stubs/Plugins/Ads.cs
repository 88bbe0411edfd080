// Stand-ins for the ad SDKs (not rebuilt): each call is reported as "ad: ..." and nothing is shown.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init(string appId, string appSignature) => Host.Report("ad: chartboost init " + appId);
		public static void showInterstitial(string location) => Host.Report("ad: chartboost interstitial " + location);
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) => Host.Report("ad: heyzap start " + publisherId);
}

public static class HZInterstitialAd
{
	public static void show(string tag) => Host.Report("ad: heyzap interstitial " + tag);
}

namespace com.example.googleplayplugin
{
	/// <summary>The Java interstitial plug-in: loaded once an ad was requested with a unit id, until it is displayed.</summary>
	public class playads
	{
		bool loaded;

		public void playintads(string unitId)
		{
			Host.Report("ad: admob request " + unitId);
			loaded = !string.IsNullOrEmpty(unitId);
		}

		public bool isInterstitialLoaded() => loaded;

		public void displayInterstitial()
		{
			Host.Report("ad: admob interstitial");
			loaded = false;
		}
	}
}
