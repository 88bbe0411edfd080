using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>Drives the game as a player would, through the engine's host-facing class.</summary>
public static class Driver
{
	public const int Width = 1280, Height = 720;

	/// <summary>Registers the scenes and loads scene 0; a null prefs file keeps PlayerPrefs in memory.</summary>
	public static void Start(string prefsFile = null)
	{
		Scenes.Register();
		Host.Start(0, Width, Height, prefsFile);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Frames(seconds); i++) Host.Frame();
	}

	public static int Frames(float seconds) => (int)Math.Round(seconds / Host.DeltaTime);

	/// <summary>Pressed in one frame, released in the next; a third frame shows what it did.</summary>
	public static void Click(Vector2 point)
	{
		Host.Frame(new FrameInput { Press = point });
		Host.Frame(new FrameInput { Release = point });
		Host.Frame();
	}

	public static void Tap() => Click(new Vector2(Width / 2, Height / 2));

	/// <summary>Clicks the first button of the last frame whose shown text contains text.</summary>
	public static bool Click(string text)
	{
		GuiElement button = Host.Gui.FirstOrDefault(e => e.Kind == "button" && e.Text.Contains(text));
		if (button == null) return false;
		Click(new Vector2(button.Rect.x + button.Rect.width / 2, button.Rect.y + button.Rect.height / 2));
		return true;
	}

	/// <summary>Space held for the given seconds, then released.</summary>
	public static void Hold(float seconds)
	{
		for (int i = 0; i < Frames(seconds); i++)
			Host.Frame(new FrameInput { Keys = new[] { KeyCode.Space }, Down = i == 0 ? new[] { KeyCode.Space } : new KeyCode[0] });
		Host.Frame(new FrameInput { Up = new[] { KeyCode.Space } });
	}

	public static void Key(KeyCode key)
	{
		Host.Frame(new FrameInput { Keys = new[] { key }, Down = new[] { key } });
		Host.Frame(new FrameInput { Up = new[] { key } });
	}

	/// <summary>One touch in the middle of the screen, moved by dy.</summary>
	public static void Drag(float dy) => Host.Frame(new FrameInput
	{
		Touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(Width / 2, Height / 2), deltaPosition = new Vector2(0, dy) } }
	});

	/// <summary>Runs one typed command; false when it is not understood.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		float Number() => float.Parse(arg, CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "tap": Tap(); return true;
			case "click": return Click(arg);
			case "hold": Hold(Number()); return true;
			case "wait": Wait(Number()); return true;
			case "drag": Drag(Number()); return true;
			case "key" when arg == "escape": Key(KeyCode.Escape); return true;
			default: return false;
		}
	}
}
