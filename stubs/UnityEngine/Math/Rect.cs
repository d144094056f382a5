// Stand-in for part of the Unity engine: Rect.

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rect(Rect source) : this(source.x, source.y, source.width, source.height) { }

		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		/// <summary>True when the point is inside: min edges included, max edges excluded.</summary>
		public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= y && point.y < yMax; }
	}
}
