// Stands in for the Unity engine's Camera: Camera.main (the enabled camera tagged "MainCamera"), allCameras, and an
// orthographic or perspective projection over the whole screen for ScreenPointToRay and the viewport/screen conversions.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (Camera c in World.SceneComponents<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in World.SceneComponents<Camera>())
					if (c.enabled) list.Add(c);
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}

		// half sizes of the view at distance 1 (perspective) or absolute (orthographic)
		Vector2 HalfSize
		{
			get
			{
				float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				return new Vector2(h * ((float)Screen.width / Mathf.Max(1, Screen.height)), h);
			}
		}

		/// <summary>
		/// As in Unity, but the camera's rect is ignored: x and y come from the full Screen.width
		/// and Screen.height, so a camera that draws into part of the screen gets rays as if it
		/// filled all of it.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 h = HalfSize;
			float x = (position.x / Screen.width * 2f - 1f) * h.x, y = (position.y / Screen.height * 2f - 1f) * h.y;
			Transform t = transform;
			if (orthographic)
				return new Ray(t.position + t.rotation * new Vector3(x, y, nearClipPlane), t.forward);
			Vector3 d = t.rotation * new Vector3(x, y, 1f);
			return new Ray(t.position + d * nearClipPlane, d);
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 l = Quaternion.Inverse(t.rotation) * (position - t.position);
			Vector2 h = HalfSize;
			float sx = h.x, sy = h.y;
			if (!orthographic)
			{
				float z = Mathf.Abs(l.z) < 1E-06f ? 1E-06f : l.z;
				sx *= z; sy *= z;
			}
			return new Vector3((l.x / sx + 1f) * 0.5f, (l.y / sy + 1f) * 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 h = HalfSize;
			float x = (position.x * 2f - 1f) * h.x, y = (position.y * 2f - 1f) * h.y;
			if (!orthographic) { x *= position.z; y *= position.z; }
			Transform t = transform;
			return t.position + t.rotation * new Vector3(x, y, position.z);
		}
	}
}
