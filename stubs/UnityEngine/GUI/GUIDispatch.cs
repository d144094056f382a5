// Stand-in for part of the Unity engine: runs OnGUI for the frame's events, keeps the GUI state between controls
// (clip groups, matrix, hot and keyboard controls) and records what Repaint drew (internal seam with the frame loop).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	internal static class GUIDispatch
	{
		sealed class Owner { public int key, depth; }
		struct Clip { public Rect rect; public Vector2 offset; }
		sealed class Item { public string kind, style, text, tex; public bool disabled; public Rect rect; }

		internal const EventType Ignore = (EventType)(-1);
		static Dictionary<MonoBehaviour, Owner> owners = new Dictionary<MonoBehaviour, Owner>(ReferenceEqualityComparer.Instance);
		static Owner owner;
		static int nextKey, counter;
		static string nextName;
		static readonly Dictionary<string, long> names = new Dictionary<string, long>();
		static readonly Dictionary<long, Vector2> contentSizes = new Dictionary<long, Vector2>();
		static readonly List<Clip> clips = new List<Clip>();
		static List<Item> drawn = new List<Item>(), last = new List<Item>();
		static Vector2 screenMouse, lastMouse, delta, unclipped;
		static GUISkin builtin;

		internal static long hot, keyboard, scrollPress;
		internal static Matrix4x4 matrix = Matrix4x4.identity, inverse = Matrix4x4.identity;
		internal static Color color = Color.white;
		internal static bool enabled = true;
		internal static int depth;
		internal static GUISkin skin;
		internal static GUISkin Builtin { get { return builtin ?? (builtin = new GUISkin { name = "GameSkin" }); } }

		// Once a frame: for each input event a Layout pass then the event (lower depth first); then Layout and Repaint
		// (lower depth last, so drawn on top).
		public static void RunFrame(IList<MonoBehaviour> behaviours, IList<Event> input, Vector2 mouse)
		{
			var kept = new Dictionary<MonoBehaviour, Owner>(ReferenceEqualityComparer.Instance);
			foreach (MonoBehaviour b in behaviours) { Owner o; kept[b] = owners.TryGetValue(b, out o) ? o : new Owner { key = ++nextKey }; }
			owners = kept;
			foreach (Event e in input)
			{
				EventType t = e.type;
				Vector2 at = t == EventType.KeyDown ? mouse : e.mousePosition;
				if (t != EventType.KeyDown) { delta = t == EventType.MouseDown ? Vector2.zero : at - lastMouse; lastMouse = at; }
				Pass(behaviours, new Event { type = EventType.Layout }, at, false);
				Pass(behaviours, e, at, false);
				if (t == EventType.MouseUp) hot = scrollPress = 0;
			}
			Pass(behaviours, new Event { type = EventType.Layout }, mouse, true);
			drawn = new List<Item>();
			Pass(behaviours, new Event { type = EventType.Repaint }, mouse, true);
			last = drawn;
			Event.current = null;
		}

		static void Pass(IList<MonoBehaviour> list, Event e, Vector2 at, bool lowestLast)
		{
			List<MonoBehaviour> order = list.Where(Live).OrderBy(b => owners[b].depth).ToList();
			if (lowestLast) order.Reverse();
			foreach (MonoBehaviour b in order)
			{
				if (!Live(b)) continue;
				// Each OnGUI starts as in Unity: default skin, no matrix, no group, white, enabled, its own depth.
				owner = owners[b]; counter = 0; screenMouse = at; Event.current = e;
				matrix = inverse = Matrix4x4.identity; color = Color.white; enabled = true; skin = null; depth = owner.depth;
				clips.Clear();
				clips.Add(new Clip { rect = new Rect(0f, 0f, Screen.width, Screen.height) });
				GUILayout.Begin();
				Remap();
				b.InvokeMessage("OnGUI");
				owner.depth = depth;
			}
		}

		static bool Live(MonoBehaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }

		public static string DescribeLastFrame()
		{
			var sb = new StringBuilder();
			foreach (Item i in last)
			{
				int x = Round(i.rect.x), y = Round(i.rect.y);
				sb.Append(i.kind).Append(' ').Append(string.Join(" ", new[] { x, y, Round(i.rect.xMax) - x, Round(i.rect.yMax) - y }.Select(n => n.ToString(CultureInfo.InvariantCulture))));
				if (!string.IsNullOrEmpty(i.style)) sb.Append(" style=").Append(i.style);
				if (!string.IsNullOrEmpty(i.text)) sb.Append(" \"").Append(i.text.Replace("\r\n", "\n").Replace("\n", "\\n")).Append('"');
				if (!string.IsNullOrEmpty(i.tex)) sb.Append(" [").Append(i.tex).Append(']');
				if (i.disabled) sb.Append(" disabled");
				sb.Append('\n');
			}
			return sb.ToString().TrimEnd('\n');
		}

		static int Round(float v) { return (int)Math.Round(v); }

		// The last drawn item with that text or texture name, controls before labels and textures.
		public static bool TryFindControl(string text, out Vector2 guiCenter)
		{
			for (int pass = 0; pass < 2; pass++)
				for (int n = last.Count - 1; n >= 0; n--)
				{
					Item i = last[n];
					bool control = i.kind != "Label" && i.kind != "Texture";
					if (control == (pass == 0) && (i.text == text || i.tex == text)) { guiCenter = i.rect.center; return true; }
				}
			guiCenter = Vector2.zero;
			return false;
		}

		public static void Reset()
		{
			owners.Clear(); names.Clear(); contentSizes.Clear(); last = new List<Item>(); drawn = new List<Item>();
			nextKey = counter = depth = 0; hot = keyboard = scrollPress = 0; nextName = null; owner = null;
			matrix = inverse = Matrix4x4.identity; color = Color.white; enabled = true; skin = builtin = null; GUISkin.Error = null;
			lastMouse = delta = Vector2.zero; Event.current = null;
		}

		// Control ids: the calling behaviour and the control's rank in its OnGUI, the same in every pass and frame.
		internal static long NextId()
		{
			long id = ((long)owner.key << 24) + ++counter;
			if (nextName != null) { names[nextName] = id; nextName = null; }
			return id;
		}
		internal static void SetNextName(string name) { nextName = name; }
		internal static void Focus(string name) { long id; keyboard = names.TryGetValue(name, out id) ? id : 0; }

		// The event's type as a control sees it: nothing while disabled, mouse events only for the hot control.
		internal static EventType TypeFor(long id)
		{
			EventType t = Event.current.type;
			bool mouse = t == EventType.MouseDown || t == EventType.MouseUp || t == EventType.MouseDrag;
			if (!enabled && (mouse || t == EventType.KeyDown)) return Ignore;
			return mouse && hot != 0 && hot != id ? Ignore : t;
		}

		internal static void SetMatrix(Matrix4x4 m) { matrix = m; inverse = m.inverse; Remap(); }

		// Event.current.mousePosition in the current group's coordinates, through the inverse of GUI.matrix.
		static void Remap()
		{
			unclipped = inverse.MultiplyPoint3x4(screenMouse);
			if (Event.current != null) Event.current.mousePosition = unclipped - clips[clips.Count - 1].offset;
		}

		internal static Vector2 Unclip(Vector2 p) { return p + clips[clips.Count - 1].offset; }

		internal static void PushClip(Rect r, Vector2 scroll)
		{
			Clip p = clips[clips.Count - 1];
			var abs = new Rect(r.x + p.offset.x, r.y + p.offset.y, r.width, r.height);
			clips.Add(new Clip { rect = Intersect(abs, p.rect), offset = new Vector2(abs.x - scroll.x, abs.y - scroll.y) });
			Remap();
		}

		internal static void PopClip() { if (clips.Count > 1) clips.RemoveAt(clips.Count - 1); Remap(); }

		static Rect Intersect(Rect a, Rect b)
		{
			float x0 = Math.Max(a.x, b.x), y0 = Math.Max(a.y, b.y);
			return new Rect(x0, y0, Math.Max(0f, Math.Min(a.xMax, b.xMax) - x0), Math.Max(0f, Math.Min(a.yMax, b.yMax) - y0));
		}

		/// <summary>True when the mouse is on the rect and inside the visible part of the current group.</summary>
		internal static bool Hit(Rect r) { return r.Contains(Event.current.mousePosition) && clips[clips.Count - 1].rect.Contains(unclipped); }

		// During Repaint: the visible part of the rect, through GUI.matrix, as seen on screen.
		internal static void Record(string kind, Rect r, GUIStyle style, string text, Texture tex)
		{
			if (Event.current.type != EventType.Repaint) return;
			Clip c = clips[clips.Count - 1];
			Rect v = Intersect(new Rect(r.x + c.offset.x, r.y + c.offset.y, r.width, r.height), c.rect);
			if (v.width <= 0f || v.height <= 0f) return;
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (Vector2 p in new[] { new Vector2(v.x, v.y), new Vector2(v.xMax, v.y), new Vector2(v.x, v.yMax), new Vector2(v.xMax, v.yMax) })
			{
				Vector3 q = matrix.MultiplyPoint3x4(p);
				x0 = Math.Min(x0, q.x); y0 = Math.Min(y0, q.y); x1 = Math.Max(x1, q.x); y1 = Math.Max(y1, q.y);
			}
			drawn.Add(new Item { kind = kind, rect = new Rect(x0, y0, x1 - x0, y1 - y0), style = style != null ? style.name : null,
				text = text, tex = tex != null ? tex.name : null, disabled = !enabled });
		}

		// A scroll view follows a drag that started inside it; the position stays within the content measured last pass.
		internal static Vector2 Scroll(long id, Rect view, Vector2 pos)
		{
			Event e = Event.current;
			if (enabled && e.type == EventType.MouseDown && Hit(view)) scrollPress = id;
			else if (enabled && e.type == EventType.MouseDrag && scrollPress == id) { pos -= delta; hot = id; e.Use(); }
			else if (e.type == EventType.MouseUp && hot == id) { hot = 0; e.Use(); }
			Vector2 size;
			contentSizes.TryGetValue(id, out size);
			return new Vector2(Mathf.Clamp(pos.x, 0f, Math.Max(0f, size.x - view.width)), Mathf.Clamp(pos.y, 0f, Math.Max(0f, size.y - view.height)));
		}

		internal static void SetContentSize(long id, Vector2 size) { contentSizes[id] = size; }
	}
}
