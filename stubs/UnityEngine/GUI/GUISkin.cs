// Stand-in for part of the Unity engine: GUISkin, GUIStyle and GUIStyleState.
using System;
using System.Linq;

namespace UnityEngine
{
	public class GUISkin : Object
	{
		/// <summary>
		/// Only these seven skin styles exist in this stub; Unity's GUISkin also has others, such
		/// as textArea, window and the vertical slider styles.
		/// </summary>
		static readonly string[] keys = { "box", "button", "toggle", "label", "textfield", "horizontalslider", "horizontalsliderthumb" };
		readonly GUIStyle[] styles = keys.Select(k => new GUIStyle { name = k }).ToArray();
		static GUIStyle error;

		public Font font { get; set; }
		public GUIStyle box { get { return styles[0]; } set { Set(0, value); } }
		public GUIStyle button { get { return styles[1]; } set { Set(1, value); } }
		public GUIStyle toggle { get { return styles[2]; } set { Set(2, value); } }
		public GUIStyle label { get { return styles[3]; } set { Set(3, value); } }
		public GUIStyle textField { get { return styles[4]; } set { Set(4, value); } }
		public GUIStyle horizontalSlider { get { return styles[5]; } set { Set(5, value); } }
		public GUIStyle horizontalSliderThumb { get { return styles[6]; } set { Set(6, value); } }
		public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

		// As Unity, a style set on the skin takes the skin's name for that slot.
		void Set(int i, GUIStyle s) { if (s != null) s.name = keys[i]; styles[i] = s; }

		/// <summary>The skin's style of that name (case ignored); else a warning and the error style, as Unity.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in styles.Concat(customStyles ?? new GUIStyle[0]))
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			Console.Error.WriteLine("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return Error;
		}

		internal static GUIStyle Error { get { return error ?? (error = new GUIStyle { name = "StyleNotFoundError" }); } set { error = value; } }
	}

	public class GUIStyle
	{
		static GUIStyle s_none;

		public GUIStyle() { }
		/// <summary>
		/// Only the properties kept here are copied; Unity's GUIStyle also carries padding, margin,
		/// wordWrap and more, which this stub lacks.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			if (other == null) { Console.Error.WriteLine("Copied style is null. Using StyleNotFound instead."); other = GUISkin.Error; }
			name = other.name; font = other.font; fontSize = other.fontSize; alignment = other.alignment;
			fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy(); focused = other.focused.Copy();
		}

		public string name { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState focused { get; set; } = new GUIStyleState();
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }

		public static GUIStyle none { get { return s_none ?? (s_none = new GUIStyle()); } }
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;

		internal GUIStyleState Copy() { return new GUIStyleState { background = background, textColor = textColor }; }
	}
}
