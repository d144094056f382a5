using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Blank stand-ins for the art the scene files held (textures, fonts, sounds, animation clips,
/// GUI skins). Each is an empty object with a name, and a length where the code reads one.
/// </summary>
public static class Art
{
	/// <summary>Two-digit sizes of each font family's variants, in ascending order, as
	/// LocalizationManager.AdaptFont reads them from the end of the font names.</summary>
	static readonly int[] FontSizes = { 10, 12, 14, 16, 18, 20, 24, 28, 32, 36, 40, 48, 56, 64, 72, 96 };

	public const string Kronika = "Kronika", Grobold = "Grobold", GroboldLarge = "GroboldLarge",
		Time = "TimesRegular", Timesbd = "TimesBold"; // Time's name must not be part of Timesbd's

	public static Texture2D Tex(string name)
	{
		return new Texture2D(64, 64) { name = name };
	}

	public static Texture[] Texs(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
			textures[i] = Tex(name + i);
		return textures;
	}

	/// <summary>
	/// Gives every Texture field of an inspector component a blank texture named after the field,
	/// and the Texture[] fields named in arrays that many.
	/// </summary>
	public static void Fill(MonoBehaviour component, params (string field, int length)[] arrays)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (field.FieldType == typeof(Texture))
				field.SetValue(component, Tex(field.Name));
		foreach ((string field, int length) in arrays)
			component.GetType().GetField(field).SetValue(component, Texs(field, length));
	}

	public static AudioClip Clip(string name, float seconds = 1f)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	public static AudioClip[] Clips(string name, int count, float seconds = 1f)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = Clip(name + i, seconds);
		return clips;
	}

	/// <summary>An Animation on go holding clips of the given names, in that order.</summary>
	public static Animation Animation(GameObject go, float seconds, params string[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in clips)
			animation.AddClip(new AnimationClip { name = clip, length = seconds }, clip);
		return animation;
	}

	/// <summary>A renderer with one blank material, so material reads and tints have something to hold.</summary>
	public static T Renderer<T>(GameObject go) where T : Renderer
	{
		T renderer = go.AddComponent<T>();
		renderer.sharedMaterial = new Material(go.name);
		return renderer;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	public static Font Font(string family)
	{
		return new Font(family);
	}

	/// <summary>The sized variants of a family, e.g. "Kronika10" .. "Kronika96".</summary>
	public static Font[] Fonts(string family)
	{
		return Array.ConvertAll(FontSizes, size => new Font(family + size));
	}

	/// <summary>
	/// A skin whose built-in styles use the family font given first. The items are style names and
	/// family names: each style gets the last family named before it, and blank backgrounds.
	/// </summary>
	public static GUISkin Skin(string name, string family, params string[] items)
	{
		HashSet<string> families = new HashSet<string> { Kronika, Grobold, GroboldLarge, Time, Timesbd };
		List<GUIStyle> custom = new List<GUIStyle>();
		string current = family;
		foreach (string item in items)
		{
			if (families.Contains(item))
				current = item;
			else
				custom.Add(Style(item, current));
		}
		return new GUISkin
		{
			name = name,
			font = Font(family),
			label = Style("label", family),
			button = Style("button", family),
			textField = Style("textfield", family),
			toggle = Style("toggle", family),
			box = Style("box", family),
			horizontalSlider = Style("horizontalslider", family),
			horizontalSliderThumb = Style("horizontalsliderthumb", family),
			customStyles = custom.ToArray()
		};
	}

	static GUIStyle Style(string name, string family)
	{
		GUIStyle style = new GUIStyle { name = name, font = Font(family) };
		style.normal.background = Tex(name + ".normal");
		style.hover.background = Tex(name + ".hover");
		style.active.background = Tex(name + ".active");
		style.focused.background = Tex(name + ".focused");
		return style;
	}
}
