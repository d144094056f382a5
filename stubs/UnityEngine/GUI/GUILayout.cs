// Stand-in for part of the Unity engine: GUILayout and GUILayoutOption. Items are placed one after the other in the
// current group; a size comes from the Width/Height options, the style's fixed size, the width of a vertical group,
// or a plain estimate (a line of fontSize or 20 px, half a line a character, a texture's size).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal readonly bool height;
		internal readonly float value;
		internal GUILayoutOption(bool height, float value) { this.height = height; this.value = value; }
	}

	public static class GUILayout
	{
		sealed class Group { public bool horiz; public float x, y, w, h, cur, ext; public float? fw, fh; public long scroll; }

		static readonly List<Group> stack = new List<Group>();
		static Group Top { get { return stack[stack.Count - 1]; } }

		// At the start of each OnGUI: the whole screen is the root vertical group.
		internal static void Begin() { stack.Clear(); stack.Add(new Group { w = Screen.width, h = Screen.height }); }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(false, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(true, height); }

		static float? Option(GUILayoutOption[] options, bool height)
		{
			float? v = null;
			if (options != null) foreach (GUILayoutOption o in options) if (o.height == height) v = o.value;
			return v;
		}

		static Rect Place(float w, float h)
		{
			Group g = Top;
			var r = g.horiz ? new Rect(g.x + g.cur, g.y, w, h) : new Rect(g.x, g.y + g.cur, w, h);
			Advance(g, w, h);
			return r;
		}

		static void Advance(Group g, float w, float h) { g.cur += g.horiz ? w : h; g.ext = Math.Max(g.ext, g.horiz ? h : w); }

		static Rect ItemRect(GUIStyle style, string text, Texture image, GUILayoutOption[] options)
		{
			float line = style != null && style.fontSize > 0 ? style.fontSize : 20f;
			float? w = Option(options, false), h = Option(options, true);
			if (w == null && style != null && style.fixedWidth > 0f) w = style.fixedWidth;
			if (h == null && style != null && style.fixedHeight > 0f) h = style.fixedHeight;
			return Place(w ?? (!Top.horiz ? Top.w : image != null ? image.width : (text ?? "").Length * line / 2f), h ?? (image != null ? image.height : line));
		}

		// A new group at the current place: its options, else what is left of the parent along the parent's direction.
		static Group Open(GUILayoutOption[] options)
		{
			Group g = Top;
			float? fw = Option(options, false), fh = Option(options, true);
			return new Group { x = g.horiz ? g.x + g.cur : g.x, y = g.horiz ? g.y : g.y + g.cur, fw = fw, fh = fh,
				w = fw ?? (g.horiz ? g.w - g.cur : g.w), h = fh ?? (g.horiz ? g.h : g.h - g.cur) };
		}

		static Group Close()
		{
			Group c = Top;
			if (stack.Count > 1) stack.RemoveAt(stack.Count - 1);
			return c;
		}

		static void End()
		{
			Group c = Close();
			Advance(Top, c.fw ?? (c.horiz ? c.cur : c.ext), c.fh ?? (c.horiz ? c.ext : c.cur));
		}

		public static void BeginArea(Rect screenRect)
		{
			GUI.BeginGroup(screenRect);
			stack.Add(new Group { w = screenRect.width, h = screenRect.height });
		}
		public static void EndArea() { Close(); GUI.EndGroup(); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { Group g = Open(options); g.horiz = true; stack.Add(g); }
		public static void EndHorizontal() { End(); }
		public static void BeginVertical(params GUILayoutOption[] options) { stack.Add(Open(options)); }
		public static void EndVertical() { End(); }

		/// <summary>A view filling what is left of the group; the content is laid out from its top left, moved by the scroll position.</summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Group v = Open(options);
			var view = new Rect(v.x, v.y, v.w, v.h);
			long id = GUIDispatch.NextId();
			scrollPosition = GUIDispatch.Scroll(id, view, scrollPosition);
			GUIDispatch.PushClip(view, scrollPosition);
			stack.Add(new Group { w = v.w, h = v.h, fw = v.w, fh = v.h, scroll = id });
			return scrollPosition;
		}
		public static void EndScrollView()
		{
			Group c = Close();
			GUIDispatch.SetContentSize(c.scroll, new Vector2(c.ext, c.cur));
			GUIDispatch.PopClip();
			Advance(Top, c.fw ?? 0f, c.fh ?? 0f);
		}

		public static void Space(float pixels) { Top.cur += pixels; }

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(ItemRect(style, text, null, options), text, style); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(ItemRect(style, null, image, options), image, style); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(ItemRect(style, text, null, options), text, style); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Toggle(ItemRect(style, text, null, options), value, text, style); }
	}
}
