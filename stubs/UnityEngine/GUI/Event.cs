// Stand-in for part of the Unity engine: the GUI event that OnGUI is running for.
namespace UnityEngine
{
	public class Event
	{
		public EventType type { get; set; }
		public Vector2 mousePosition { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }

		/// <summary>The event being processed; null outside OnGUI.</summary>
		public static Event current { get; set; }

		internal void Use() { type = EventType.Used; }
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, Repaint = 7, Layout = 8, Used = 12, mouseDown = 0 }
}
