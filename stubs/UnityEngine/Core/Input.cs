// Stand-in for part of the Unity engine: input as on a phone (fingers are touches, finger 0 is also the mouse)
// and the on-screen keyboard. The host queues what happens; it is applied at the start of the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; internal set; }
		/// <summary>Screen pixels, origin bottom left.</summary>
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		struct Pending { public char kind; public int finger; public Vector2 gui; public KeyCode key; public string text; }

		static readonly List<Pending> pending = new List<Pending>();
		static readonly List<Touch> fingers = new List<Touch>();
		static Vector2 mouseGui;
		static bool mouseHeld, mouseDown, mouseUp;

		public static Touch[] touches { get { return fingers.ToArray(); } }
		public static int touchCount { get { return fingers.Count; } }

		/// <summary>Screen pixels, origin bottom left.</summary>
		public static Vector3 mousePosition { get { return new Vector3(mouseGui.x, Screen.height - mouseGui.y, 0f); } }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static Vector2 guiMousePosition { get { return mouseGui; } }

		// What the host commands queue, in GUI coordinates (origin top left).
		internal static void Down(int finger, Vector2 gui) { pending.Add(new Pending { kind = 'd', finger = finger, gui = gui }); }
		internal static void Move(int finger, Vector2 gui) { pending.Add(new Pending { kind = 'm', finger = finger, gui = gui }); }
		internal static void Up(int finger) { pending.Add(new Pending { kind = 'u', finger = finger }); }
		internal static void Key(KeyCode key) { pending.Add(new Pending { kind = 'k', key = key }); }
		internal static void Type(string text) { pending.Add(new Pending { kind = 't', text = text }); }

		/// <summary>Ages last frame's touches (ended ones go, the others stand still), applies what was queued and
		/// returns this frame's GUI events. Keys and text go to the on-screen keyboard while it is open, else to the GUI.</summary>
		internal static List<Event> BeginFrame()
		{
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < fingers.Count; i++) { Touch t = fingers[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; fingers[i] = t; }
			mouseDown = mouseUp = false;
			var events = new List<Event>();
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
			foreach (Pending p in pending)
			{
				int i = fingers.FindIndex(t => t.fingerId == p.finger);
				Vector2 screen = new Vector2(p.gui.x, Screen.height - p.gui.y);
				switch (p.kind)
				{
					case 'd':
						Touch began = new Touch { fingerId = p.finger, position = screen, phase = TouchPhase.Began };
						if (i >= 0) fingers[i] = began; else fingers.Add(began);
						if (p.finger == 0)
						{
							mouseGui = p.gui; mouseHeld = mouseDown = true;
							events.Add(new Event { type = EventType.MouseDown, mousePosition = p.gui });
						}
						break;
					case 'm':
						if (i >= 0) fingers[i] = new Touch { fingerId = p.finger, position = screen, deltaPosition = screen - fingers[i].position, phase = TouchPhase.Moved };
						if (p.finger == 0)
						{
							mouseGui = p.gui;
							if (mouseHeld) events.Add(new Event { type = EventType.MouseDrag, mousePosition = p.gui });
						}
						break;
					case 'u':
						if (i >= 0) { Touch t = fingers[i]; t.phase = TouchPhase.Ended; fingers[i] = t; }
						if (p.finger == 0 && mouseHeld)
						{
							mouseHeld = false; mouseUp = true;
							events.Add(new Event { type = EventType.MouseUp, mousePosition = mouseGui });
						}
						break;
					case 'k':
						if (keyboard != null && keyboard.active)
						{
							if (p.key == KeyCode.Return) keyboard.active = false;
							else if (p.key == KeyCode.Backspace && !string.IsNullOrEmpty(keyboard.text)) keyboard.text = keyboard.text.Substring(0, keyboard.text.Length - 1);
						}
						else events.Add(new Event { type = EventType.KeyDown, keyCode = p.key, mousePosition = mouseGui });
						break;
					case 't':
						if (keyboard != null && keyboard.active) keyboard.text += p.text;
						else foreach (char c in p.text) events.Add(new Event { type = EventType.KeyDown, character = c, mousePosition = mouseGui });
						break;
				}
			}
			pending.Clear();
			return events;
		}

		internal static void Reset()
		{
			pending.Clear(); fingers.Clear();
			mouseGui = Vector2.zero; mouseHeld = mouseDown = mouseUp = false;
			TouchScreenKeyboard.current = null;
		}
	}

	/// <summary>The on-screen keyboard: `type` adds to its text while it is active, Return closes it.</summary>
	public sealed class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;

		TouchScreenKeyboard() { }

		public string text { get; set; }
		public bool active { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			if (current != null) current.active = false;
			return current = new TouchScreenKeyboard { text = text ?? "", active = true };
		}
	}
}
