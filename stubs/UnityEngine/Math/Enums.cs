// Stand-in for part of the Unity engine: enums and attributes (Unity's names and values; only the values in use).
using System;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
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
