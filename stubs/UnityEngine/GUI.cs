// Stand-in for the Unity engine (not rebuilt): the immediate-mode GUI, recording what each frame
// draws and answering button clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>One element drawn in a frame: kind, screen rectangle, shown text (a texture as its name) and colour.</summary>
	public class GuiElement
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public Color Color;
		public override string ToString() => Kind + ": " + Text;
	}

	[Serializable]
	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle box = new GUIStyle();
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
	}

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;
		static readonly Stack<(Vector2 offset, Rect clip)> areas = new Stack<(Vector2, Rect)>();
		static bool clickUsed;
		internal static List<GuiElement> Record = new List<GuiElement>();

		/// <summary>Setting null gives the default skin.</summary>
		public static GUISkin skin { get => current; set => current = value ?? defaultSkin; }

		internal static void BeginFrame()
		{
			Record = new List<GuiElement>();
			areas.Clear();
			clickUsed = false;
		}

		static string Show(GUIContent c) => c.image == null ? c.text ?? ""
			: "[" + c.image.name + "]" + (string.IsNullOrEmpty(c.text) ? "" : " " + c.text);

		/// <summary>The rectangle on screen, placed in the current area, and its part inside the area's clip.</summary>
		static Rect Place(Rect r, out Rect screen)
		{
			Vector2 offset = areas.Count > 0 ? areas.Peek().offset : Vector2.zero;
			screen = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			return areas.Count > 0 ? Intersect(screen, areas.Peek().clip) : screen;
		}

		/// <summary>Records the element; returns its visible rectangle, or null when clipped away.</summary>
		static Rect? Draw(string kind, Rect r, string text, GUIStyle style)
		{
			Rect visible = Place(r, out _);
			if (areas.Count > 0 && (visible.width <= 0 || visible.height <= 0)) return null;
			Record.Add(new GuiElement { Kind = kind, Rect = visible, Text = text, Color = style.normal.textColor });
			return visible;
		}

		static Rect Intersect(Rect a, Rect b)
		{
			float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
			return new Rect(x, y, Math.Min(a.xMax, b.xMax) - x, Math.Min(a.yMax, b.yMax) - y);
		}

		public static void Label(Rect position, string text) => Draw("label", position, text, skin.label);
		public static void Label(Rect position, GUIContent content) => Draw("label", position, Show(content), skin.label);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text, style);
		public static void Box(Rect position, string text) => Draw("box", position, text, skin.box);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true) =>
			Draw("texture", position, "[" + image?.name + "]", skin.label);

		/// <summary>True when the frame's click is released inside the button's visible rectangle.</summary>
		public static bool Button(Rect position, GUIContent content)
		{
			Rect? visible = Draw("button", position, Show(content), skin.button);
			if (clickUsed || visible == null || !(Host.Input.Release is Vector2 p) || !visible.Value.Contains(p)) return false;
			return clickUsed = true;
		}

		public static bool Button(Rect position, string text) => Button(position, new GUIContent { text = text });
		public static bool Button(Rect position, Texture image) => Button(position, new GUIContent { image = image });

		static void Push(Vector2 offset, Rect area)
		{
			Rect clip = Place(area, out Rect screen);
			areas.Push((new Vector2(screen.x + offset.x, screen.y + offset.y), clip));
		}

		public static void BeginGroup(Rect position) => Push(Vector2.zero, position);
		public static void EndGroup() => areas.Pop();

		/// <summary>The content is offset by the scroll position, clamped to the content, and clipped to the view.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			var s = new Vector2(Math.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width)),
				Math.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height)));
			Push(new Vector2(-s.x, -s.y), position);
			return s;
		}

		public static void EndScrollView() => areas.Pop();
	}
}
