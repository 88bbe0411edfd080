using System;
using UnityEngine;
[Serializable]
public class AdmobInterstitial : MonoBehaviour
{
	[NonSerialized]
	private static AdmobInterstitial s_Controller;

	[NonSerialized]
	private static AndroidJavaObject jo;

	[NonSerialized]
	private static int iTime;

	[NonSerialized]
	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	public bool bol_;

	public AdmobInterstitial()
	{
		bol_ = true;
	}

	public virtual void Awake()
	{
		// ShowAdd 0 means no ad has been shown since splash reset it. Only then is the plugin
		// object created and an ad requested.
		int @int = PlayerPrefs.GetInt("ShowAdd", 0);
		if (0 == @int)
		{
			s_Controller = this;
			jo = new AndroidJavaObject("com.example.googleplayplugin.playads", new object[0]);
			jo.Call("playintads", new object[1] { InterUnit_Id });
		}
	}

	public virtual void Update()
	{
		int @int = PlayerPrefs.GetInt("ShowAdd", 0);
		// The ShowAdd check short-circuits first, so jo is queried only when Awake would have
		// created it.
		if (0 != @int || !jo.Call<bool>("isInterstitialLoaded", new object[0]) || !bol_)
		{
			return;
		}
		// bol_ and ShowAdd together limit this to one display, even across later instances.
		bol_ = false;
		jo.Call("displayInterstitial", new object[0]);
		PlayerPrefs.SetInt("ShowAdd", 1);
	}
}
