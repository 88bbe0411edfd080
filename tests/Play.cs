using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: the game runs from scene 0 through the example's scenes and driver, with
/// PlayerPrefs in memory; no test may leave an error that a message raised.
/// </summary>
public abstract class Play : IDisposable
{
	/// <summary>Starts at the splash, lets setup change PlayerPrefs, and runs into scene 1.</summary>
	protected static void Launch(Action setup = null)
	{
		UnityEngine.Random.seed = 1;
		Driver.Start();
		setup?.Invoke();
		Host.Frame();
		Host.Frame();
	}

	/// <summary>A setup that saves the given PlayerPrefs.</summary>
	protected static Action Prefs(params (string key, int value)[] prefs) => () =>
	{
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
	};

	/// <summary>Launches into a run that has counted down.</summary>
	protected static void StartRun(Action setup = null)
	{
		Launch(setup);
		TapToPlay();
	}

	/// <summary>From the main menu: waits out PlayTimer, taps, and waits for the countdown.</summary>
	protected static void TapToPlay()
	{
		Driver.Wait(1.5f);
		Driver.Tap();
		Driver.Wait(4.1f);
	}

	/// <summary>Lets the player fall into the revive offer and skips it, ending the run.</summary>
	protected static void LoseAndSkip()
	{
		Driver.Wait(1.5f);
		Assert.True(Driver.Click("Skip"));
	}

	/// <summary>Runs the seconds frame by frame and gathers every text shown.</summary>
	protected static List<string> Watch(float seconds)
	{
		var seen = new List<string>();
		for (int i = 0; i < Driver.Frames(seconds); i++)
		{
			Host.Frame();
			seen.AddRange(Host.Gui.Select(e => e.Text));
		}
		return seen;
	}

	/// <summary>A copy of a level object put at the player's position, offset by dx, dy.</summary>
	protected static LevelObj Put(GameObject original, float dx = 0, float dy = 0)
	{
		Vector3 p = Player.transform.position;
		return ((GameObject)UnityEngine.Object.Instantiate(original, new Vector3(p.x + dx, p.y + dy, 0), Quaternion.identity)).GetComponent<LevelObj>();
	}

	protected static GameObject WaveChild(Func<LevelObj, bool> kind) =>
		Level.Wave[0].Obj.GetComponentsInChildren<LevelObj>().First(kind).gameObject;

	/// <summary>Puts a coin on the player count times, one frame each.</summary>
	protected static void TakeCoins(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Put(WaveChild(o => o.Coin));
			Host.Frame();
		}
	}

	/// <summary>A power-up of the level's slot put on the player, with its slot as the spawner gives it.</summary>
	protected static void PickUp(int slot)
	{
		Put(Level.PowerUP[slot].Obj).PowerUPID = slot;
		Host.Frame();
	}

	/// <summary>Keeps the player from falling out and from breaking on obstacles.</summary>
	protected static void Endless()
	{
		Player.DeathLimitON = false;
		Player.Protection = 1000;
	}

	protected static T Get<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

	protected static T[] All<T>() where T : UnityEngine.Object => (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));

	protected static LevelManager Level => Get<LevelManager>();

	protected static PlayerMovement Player => Get<UIManager>().Controller;

	protected static bool Shows(string text) => Host.Gui.Any(e => e.Text.Contains(text));

	protected static bool Heard(string report) => Host.Events.Contains(report);

	public void Dispose() => Assert.DoesNotContain(Host.Events, e => e.StartsWith("error"));
}
