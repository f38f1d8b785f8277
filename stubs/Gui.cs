// Stand-in for the engine (UnityEngine), not the engine: only the members that src/ and the host
// call. Here: the immediate GUI, GL lines and the debug log. Nothing is drawn on a screen: each
// frame keeps what was drawn for the host to print, and a click that the host queued is taken by
// the control under it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;

		public GUIContent(string text) { this.text = text; }

		public GUIContent(string text, Texture image)
		{
			this.text = text;
			this.image = image;
		}

		public GUIContent(Texture image, string tooltip)
		{
			this.image = image;
			this.tooltip = tooltip;
		}
	}

	/// <summary>One control that a frame's OnGUI drew, in screen coordinates.</summary>
	public class Drawn
	{
		public string kind, text, image;
		public Rect rect;

		public override string ToString() { return kind + " " + rect + " " + text + (image != null ? " [" + image + "]" : ""); }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static int depth;
		public static bool changed;
		public static string tooltip = "";
		private static Vector2 offset;
		private static Rect clip;
		private static readonly Stack<KeyValuePair<Vector2, Rect>> areas = new Stack<KeyValuePair<Vector2, Rect>>();

		internal static void Begin()
		{
			changed = false;
			tooltip = "";
			offset = Vector2.zero;
			clip = new Rect(0f, 0f, Screen.width, Screen.height);
			areas.Clear();
		}

		private static bool Control(string kind, Rect r, GUIContent content, bool takesClick)
		{
			Rect at = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			Host.drawn.Add(new Drawn { kind = kind, rect = at, text = content.text, image = content.image ? content.image.name : null });
			if (content.tooltip != "" && at.Contains(Host.mouse) && clip.Contains(Host.mouse)) tooltip = content.tooltip;
			if (!takesClick || Host.click == null || !at.Contains(Host.click.Value) || !clip.Contains(Host.click.Value)) return false;
			Host.click = null;
			return true;
		}

		private static void Enter(Rect r, Vector2 origin)
		{
			areas.Push(new KeyValuePair<Vector2, Rect>(offset, clip));
			clip = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			offset = new Vector2(offset.x + origin.x, offset.y + origin.y);
		}

		private static void Leave()
		{
			KeyValuePair<Vector2, Rect> area = areas.Pop();
			offset = area.Key;
			clip = area.Value;
		}

		public static bool Button(Rect position, string text) { return Control("button", position, new GUIContent(text), true); }

		public static bool Button(Rect position, Texture image) { return Control("button", position, new GUIContent(image, ""), true); }

		public static bool Button(Rect position, GUIContent content) { return Control("button", position, content, true); }

		/// <summary>
		/// The style argument is ignored in this stub; Unity draws the box in that style.
		/// </summary>
		public static void Box(Rect position, string text, string style = null) { Control("box", position, new GUIContent(text), false); }

		public static void Box(Rect position, Texture image) { Control("box", position, new GUIContent(image, ""), false); }

		public static void Label(Rect position, string text) { Control("label", position, new GUIContent(text), false); }

		/// <summary>Cells fill rows of xCount; picking another cell sets changed.</summary>
		public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount)
		{
			int rows = (contents.Length + xCount - 1) / xCount;
			float w = position.width / xCount, h = position.height / rows;
			for (int i = 0; i < contents.Length; i++)
			{
				Rect cell = new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h);
				if (Control(i == selected ? "selected" : "cell", cell, contents[i], true) && i != selected)
				{
					selected = i;
					changed = true;
				}
			}
			return selected;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// viewRect is ignored and the scroll position comes back unchanged; Unity returns the
			// position after the user scrolls.
			Enter(position, new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() { Leave(); }

		/// <summary>
		/// The window's contents are drawn at once and clientRect comes back unchanged; Unity
		/// returns the window's rect after any drag.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Control("window", clientRect, new GUIContent(text), false);
			Enter(clientRect, new Vector2(clientRect.x, clientRect.y));
			func(id);
			Leave();
			return clientRect;
		}

		/// <summary>The stand-in's windows stay where they are.</summary>
		public static void DragWindow(Rect position) { }
	}

	public static class GL
	{
		public const int LINES = 1;
		private static Color current = new Color(1f, 1f, 1f, 1f);
		private static Vector3? first;

		/// <summary>
		/// The mode is ignored, so vertices are always paired into lines; in Unity, other modes
		/// such as GL.TRIANGLES group vertices differently.
		/// </summary>
		public static void Begin(int mode) { first = null; }

		public static void Color(Color c) { current = c; }

		/// <summary>Each second vertex closes a line, kept in the frame's record.</summary>
		public static void Vertex(Vector3 v)
		{
			if (first == null)
			{
				first = v;
				return;
			}
			Host.lines.Add("gl " + first.Value + " " + v + " " + current);
			first = null;
		}

		public static void End() { first = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }

		public static void DrawLine(Vector3 start, Vector3 end) { Host.lines.Add("debug " + start + " " + end); }
	}
}
