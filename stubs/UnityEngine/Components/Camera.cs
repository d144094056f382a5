// Stand-in for part of the Unity engine: Camera (perspective, full screen).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float FieldOfView = 60f, NearClipPlane = 0.3f;

		/// <summary>The first enabled camera on an active GameObject tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float Focal { get { return 1f / (float)System.Math.Tan(FieldOfView * Mathf.Deg2Rad * 0.5f); } }
		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Screen pixels (origin bottom left, y up); z is the distance along the camera's forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Focal;
			return new Vector3((p.x * f / Aspect / p.z + 1f) * 0.5f * Screen.width, (p.y * f / p.z + 1f) * 0.5f * Screen.height, p.z);
		}

		/// <summary>The ray from the near plane through a screen point (z ignored).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float f = Focal;
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * Aspect / f, (2f * position.y / Screen.height - 1f) / f, 1f);
			Vector3 dir = transform.rotation * local;
			return new Ray(transform.position + dir * NearClipPlane, dir);
		}
	}
}
