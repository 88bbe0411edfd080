/*
 * Loads and shows one Android interstitial while the ShowAdd preference is 0: Awake creates the
 * plugin object and requests the ad, and Update polls until it has loaded.
 */
using System;
using UnityEngine;
[Serializable]
public class AdmobInterstitial : MonoBehaviour
{
	private static AdmobInterstitial s_Controller;

	private static AndroidJavaObject jo;

	private static int iTime;

	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	public bool bol_;

	public AdmobInterstitial()
	{
		bol_ = true;
	}

	public virtual void Awake()
	{
		if (PlayerPrefs.GetInt("ShowAdd", 0) == 0)
		{
			s_Controller = this;
			jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
			jo.Call("playintads", InterUnit_Id);
		}
	}

	public virtual void Update()
	{
		if (PlayerPrefs.GetInt("ShowAdd", 0) != 0 || !jo.Call<bool>("isInterstitialLoaded") || !bol_)
		{
			return;
		}
		bol_ = false;
		jo.Call("displayInterstitial");
		// Clearing bol_ and setting ShowAdd to 1 stop the ad from showing again, both here and in
		// later scenes, until ShowAdd is set back to 0.
		PlayerPrefs.SetInt("ShowAdd", 1);
	}
}
