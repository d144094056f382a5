// Stand-in for part of the Unity engine: colliders and ray casts.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		/// <summary>Distance along the (normalized) ray to the entry point; a ray starting inside does not hit, as Unity.</summary>
		internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal) { distance = 0f; normal = Vector3.zero; return false; }

		internal static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.zero;
			Vector3 c = transform.TransformPoint(center);
			float r = radius * MaxAbs(transform.lossyScale);
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
			if (cc <= 0f || disc < 0f) return false;
			distance = -b - (float)Math.Sqrt(disc);
			if (distance < 0f) return false;
			normal = (ray.GetPoint(distance) - c).normalized;
			return true;
		}
	}

	/// <summary>Scene building (the ground). The box is axis aligned: the transform's rotation is ignored.</summary>
	public class BoxCollider : Collider
	{
		/// <summary>
		/// The box has no center offset, so it is always centred on the object's position; Unity's
		/// BoxCollider also has a center property that shifts it.
		/// </summary>
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f; normal = Vector3.zero;
			Vector3 s = transform.lossyScale, c = transform.position, h = Vector3.Scale(size, s) * 0.5f;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - Math.Abs(h.x), c.y - Math.Abs(h.y), c.z - Math.Abs(h.z) }, hi = { c.x + Math.Abs(h.x), c.y + Math.Abs(h.y), c.z + Math.Abs(h.z) };
			float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity; int axis = -1; float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1E-12f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
				if (near > tIn) { tIn = near; axis = i; sign = d[i] > 0f ? -1f : 1f; }
				tOut = Math.Min(tOut, far);
			}
			if (axis < 0 || tIn > tOut || tIn < 0f) return false;
			distance = tIn;
			normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
			return true;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		/// <summary>The nearest collider of an active object in the mask within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in EngineHost.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component comp in go.components)
				{
					float d; Vector3 n;
					Collider c = comp as Collider;
					// Every collider on an active object in the mask is tested, since colliders
					// here cannot be disabled; Unity skips colliders whose enabled is false.
					if (c != null && c.Cast(ray, out d, out n) && d <= distance && (!found || d < hitInfo.distance))
					{
						found = true;
						hitInfo = new RaycastHit { m_Collider = c, point = ray.GetPoint(d), normal = n, distance = d };
					}
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit hit; return Linecast(start, end, out hit); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			Vector3 dir = end - start;
			return Raycast(new Ray(start, dir), out hitInfo, dir.magnitude, DefaultRaycastLayers);
		}
	}
}
