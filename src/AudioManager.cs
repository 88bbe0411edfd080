/*
 * Reads the sound and music switches from PlayerPrefs on Awake and starts or stops looping
 * background music on the attached AudioSource. It then writes both switches back to PlayerPrefs
 * every frame, so a change to IsSoundON or IsMusicON is saved without a separate save call.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip Music;
	public AudioClip ClickSound;
	public AudioClip ErrorSound;
	public AudioClip CountDownSound;
	public AudioClip HighScoreSound;
	public AudioClip ObstacleSound;
	public AudioClip CoinSound;
	public AudioClip PowerUPSound;
	public AudioClip AlertSound;
	public AudioClip GoalSound;
	public AudioClip DeathSound;
	public AudioClip UpgradeSound;
	public AudioClip ReviveSound;
	
	[HideInInspector]
	public bool IsSoundON;
	[HideInInspector]
	public bool IsMusicON;


	// Use this for initialization
	void Awake () {
		
	    // Stored values are inverted: 0 means on and 1 means off, and 0 is also what a missing key
	    // reads as.
	    if(PlayerPrefs.GetInt("SoundON") == 0)
		{
			IsSoundON = true;
		}
		else
		{
			IsSoundON = false;
		}
	    if(PlayerPrefs.GetInt("MusicON") == 0)
		{
			IsMusicON = true;
			PlayMusic();
		}
		else
		{
			IsMusicON = false;
			StopMusic();
		}
	}
	
	// Update is called once per frame
	void Update () {
	  if(IsSoundON)
		{
			PlayerPrefs.SetInt("SoundON", 0);
		}
		else
		{
			PlayerPrefs.SetInt("SoundON", 1);
		}
		
		if(IsMusicON)
		{
			PlayerPrefs.SetInt("MusicON", 0);
		}
		else
		{
			PlayerPrefs.SetInt("MusicON", 1);
		}
	}
	
	public void PlayMusic()
	{
		audio.clip = Music;
		audio.loop = true;
		audio.Play();
	}
	
	public void StopMusic()
	{
		audio.Stop();
	}
}
