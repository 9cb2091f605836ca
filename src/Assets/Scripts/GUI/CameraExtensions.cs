using UnityEngine;

// Viewport points whose z runs 0..1 from the near to the far clip plane, so that a point seen by one camera
// can be placed at the same relative depth in another (UIRenderOnOrtographicCamera).
public static class CameraExtensions
{
	public static Vector3 WorldToNormalizedViewportPoint(this Camera camera, Vector3 worldPoint)
	{
		Vector3 point = camera.WorldToViewportPoint(worldPoint);
		point.z = (point.z - camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane);
		return point;
	}

	public static Vector3 NormalizedViewportToWorldPoint(this Camera camera, Vector3 normalizedPoint)
	{
		normalizedPoint.z = camera.nearClipPlane + normalizedPoint.z * (camera.farClipPlane - camera.nearClipPlane);
		return camera.ViewportToWorldPoint(normalizedPoint);
	}
}
