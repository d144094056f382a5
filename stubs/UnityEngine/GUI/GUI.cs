// Stand-in for part of the Unity engine: GUI (immediate-mode controls) and GUIUtility.
using System;

namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin
		{
			get { return GUIDispatch.skin != null ? GUIDispatch.skin : GUIDispatch.Builtin; }
			set { GUIDispatch.skin = value; }
		}
		public static Color color { get { return GUIDispatch.color; } set { GUIDispatch.color = value; } }
		public static bool enabled { get { return GUIDispatch.enabled; } set { GUIDispatch.enabled = value; } }
		public static int depth { get { return GUIDispatch.depth; } set { GUIDispatch.depth = value; } }
		public static Matrix4x4 matrix { get { return GUIDispatch.matrix; } set { GUIDispatch.SetMatrix(value); } }

		public static void BeginGroup(Rect position) { GUIDispatch.PushClip(position, Vector2.zero); }
		public static void EndGroup() { GUIDispatch.PopClip(); }

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { GUIDispatch.Record("Label", position, style, text, null); }
		internal static void Label(Rect position, Texture image, GUIStyle style) { GUIDispatch.Record("Label", position, style, null, image); }

		public static void DrawTexture(Rect position, Texture image)
		{
			if (Event.current.type != EventType.Repaint) return;
			if (image == null) Console.Error.WriteLine("null texture passed to GUI.DrawTexture");
			else GUIDispatch.Record("Texture", position, null, null, image);
		}

		public static bool Button(Rect position, string text, GUIStyle style) { return Press("Button", position, text, null, style); }
		public static bool Button(Rect position, Texture image) { return Button(position, image, skin.button); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Press("Button", position, null, image, style); }

		/// <summary>True while pressed and held over it (each Repaint), and on the release over it.</summary>
		public static bool RepeatButton(Rect position, string text, GUIStyle style) { return Press("RepeatButton", position, text, null, style); }

		/// <summary>Flips on a press and release over it, as a button.</summary>
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Press("Toggle", position, text, null, style) ? !value : value; }

		// Pressed on it, then released on it (true then): the press makes it the hot control, both events are used.
		static bool Press(string kind, Rect r, string text, Texture image, GUIStyle style)
		{
			long id = GUIDispatch.NextId();
			switch (GUIDispatch.TypeFor(id))
			{
				case EventType.MouseDown:
					if (GUIDispatch.Hit(r)) { GUIDispatch.hot = id; Event.current.Use(); }
					break;
				case EventType.MouseUp:
					if (GUIDispatch.hot == id) { GUIDispatch.hot = 0; Event.current.Use(); return GUIDispatch.Hit(r); }
					break;
				case EventType.Repaint:
					GUIDispatch.Record(kind, r, style, text, image);
					return kind == "RepeatButton" && GUIDispatch.hot == id && GUIDispatch.Hit(r);
			}
			return false;
		}

		/// <summary>A press on the slider moves the thumb's centre to the mouse, and it follows the drag.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			long id = GUIDispatch.NextId();
			EventType t = GUIDispatch.TypeFor(id);
			if ((t == EventType.MouseDown && GUIDispatch.Hit(position)) || (t == EventType.MouseDrag && GUIDispatch.hot == id))
			{
				GUIDispatch.hot = id;
				float tw = thumb.fixedWidth > 0f ? thumb.fixedWidth : position.height;
				float f = position.width > tw ? Mathf.Clamp01((Event.current.mousePosition.x - position.x - tw / 2f) / (position.width - tw)) : 0f;
				value = leftValue + f * (rightValue - leftValue);
				Event.current.Use();
			}
			else if (t == EventType.MouseUp && GUIDispatch.hot == id) { GUIDispatch.hot = 0; Event.current.Use(); }
			else if (t == EventType.Repaint) GUIDispatch.Record("Slider", position, slider, null, null);
			return value;
		}

		/// <summary>A click (or FocusControl) gives it the keyboard; it then takes typed characters, Backspace deletes.</summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field(position, text, (char)0, maxLength, style); }

		/// <summary>A TextField drawn as maskChar repeated.</summary>
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { return Field(position, password, maskChar, maxLength, style); }

		static string Field(Rect position, string text, char maskChar, int maxLength, GUIStyle style)
		{
			long id = GUIDispatch.NextId();
			Event e = Event.current;
			text = text ?? "";
			switch (GUIDispatch.TypeFor(id))
			{
				case EventType.MouseDown:
					if (GUIDispatch.Hit(position)) { GUIDispatch.hot = GUIDispatch.keyboard = id; e.Use(); }
					break;
				case EventType.MouseUp:
					if (GUIDispatch.hot == id) { GUIDispatch.hot = 0; e.Use(); }
					break;
				case EventType.KeyDown:
					if (GUIDispatch.keyboard != id) break;
					if (e.keyCode == KeyCode.Backspace) { if (text.Length > 0) text = text.Substring(0, text.Length - 1); e.Use(); }
					else if (e.character >= ' ' && e.character != (char)127) { text += e.character; e.Use(); }
					break;
				case EventType.Repaint:
					GUIDispatch.Record("TextField", position, style, maskChar == 0 ? text : new string(maskChar, text.Length), null);
					break;
			}
			return maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}

		public static void SetNextControlName(string name) { GUIDispatch.SetNextName(name); }
		public static void FocusControl(string name) { GUIDispatch.Focus(name); }
	}

	public static class GUIUtility
	{
		// As Unity: the pivot is taken out of the groups, and the rotation is applied before the current matrix.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = GUIDispatch.Unclip(pivotPoint);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
