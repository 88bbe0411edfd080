// Stand-in for the GUI-skin package (not rebuilt): its current skin, a GUISkin of its own.
using UnityEngine;

public static class ColoredGUISkin
{
	public static GUISkin actualSkin = new GUISkin { name = "ColoredGUISkin" };
}
