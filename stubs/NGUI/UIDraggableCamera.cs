// Stands in for NGUI 2's UIDraggableCamera and UIDragCamera, which scenes put on the scene camera and on the
// collider that takes the drag: each OnDrag(delta) on that collider moves the camera's local position by
// -delta scaled by `scale` (the content follows the finger). No momentum, no bounds (the game clamps).
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = new Vector2(1f, 1f);

	public void Drag(Vector2 delta)
	{
		transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
	}
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	void OnDrag(Vector2 delta)
	{
		if (enabled && draggableCamera != null) draggableCamera.Drag(delta);
	}
}
