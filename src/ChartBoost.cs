/*
 * Starts the Chartboost SDK and shows an interstitial at start, then again each time the Escape
 * key is released.
 */
using System;
using UnityEngine;
[Serializable]
public class ChartBoost : MonoBehaviour
{
	public virtual void Start()
	{
		Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		Chartboost.CBBinding.showInterstitial("Default");
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Chartboost.CBBinding.showInterstitial("Default");
		}
	}
}
