// Stand-ins for the ad SDKs (not rebuilt): each call is reported as "ad: ..." and nothing is shown.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init(string appId, string appSignature) => Host.Events.Add("ad: chartboost init " + appId);
		public static void showInterstitial(string location) => Host.Events.Add("ad: chartboost interstitial " + location);
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) => Host.Events.Add("ad: heyzap start " + publisherId);
}

public static class HZInterstitialAd
{
	public static void show(string tag) => Host.Events.Add("ad: heyzap interstitial " + tag);
}

namespace com.example.googleplayplugin
{
	/// <summary>The Java interstitial plug-in: loaded once an ad was requested with a unit id, until it is displayed.</summary>
	public class playads
	{
		bool loaded;

		public void playintads(string unitId)
		{
			Host.Events.Add("ad: admob request " + unitId);
			loaded = !string.IsNullOrEmpty(unitId);
		}

		public bool isInterstitialLoaded() => loaded;

		public void displayInterstitial()
		{
			Host.Events.Add("ad: admob interstitial");
			loaded = false;
		}
	}
}
