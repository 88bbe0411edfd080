/*
 * Starts the Heyzap SDK and shows one interstitial when the object starts.
 */
using System;
using UnityEngine;
[Serializable]
public class HeyZap : MonoBehaviour
{
	public virtual void Start()
	{
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.show(string.Empty);
	}

	public virtual void Update()
	{
	}
}
