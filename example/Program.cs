using System;
using UnityEngine;

/// <summary>Starts at scene 0 and runs one typed command a line, printing the reports and the last frame's GUI.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = "PlayerPrefs.txt";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[i + 1]);
			if (args[i] == "--prefs") prefs = args[i + 1];
		}
		Driver.Start(prefs);
		Host.Frame();
		Print();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			if (!Driver.Run(line)) Console.WriteLine("? tap | click TEXT | hold S | wait S | drag DY | key escape | quit");
			Print();
		}
		Host.End();
	}

	static void Print()
	{
		foreach (string e in Host.Events) Console.WriteLine(e);
		Host.Events.Clear();
		Console.WriteLine("--");
		foreach (GuiElement e in Host.Gui) Console.WriteLine(e);
		Console.WriteLine();
	}
}
