// Stand-in for part of the Unity engine: Ray, RaycastHit, LayerMask.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return m_Collider; } }
		/// <summary>
		/// Always the collider's transform here; Unity gives the hit rigidbody's transform when
		/// there is one.
		/// </summary>
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public struct LayerMask
	{
		public int value { get; set; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}
}
