// Stand-in for part of the Unity engine: enums and attributes (Unity's names and values; only the values in use).
using System;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	/// <summary>The languages the game maps; any other is Unknown.</summary>
	public enum SystemLanguage { English = 10, French = 14, German = 15, Italian = 21, Spanish = 34, Unknown = 40 }

	public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft = 3, MiddleCenter, MiddleRight }

	public enum AudioRolloffMode { Logarithmic, Linear }

	public enum TouchScreenKeyboardType { NamePhonePad = 6 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
