// Stands in for NGUI 2's UICamera: it turns the host's touches (Host.Tap / Host.Drag) into
// NGUI's messages. A screen point is raycast through the cameras that carry an enabled
// UICamera, highest camera depth first (the UI camera before the scene camera), against the
// camera's culling mask and eventReceiverMask; the first camera that hits gives the object.
// UICamera.lastTouchPosition and lastHit are set before the object gets OnPress(true),
// OnPress(false) and OnClick; a drag sends OnPress(true), OnDrag(delta) per move, OnPress(false), and as it
// lasts, a frame of the host runs after the press and after each move (a drag from a point to itself is a press held).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition = Vector2.zero;

	public LayerMask eventReceiverMask = -1;

	// Screen pixels between two OnDrag messages of a drag.
	const float dragStep = 10f;

	void Awake()
	{
		Host.tapHandler = Tap;
		Host.tapObjectHandler = TapObject;
		Host.dragHandler = Drag;
	}

	int mask
	{
		get { return GetComponent<Camera>().cullingMask & (int)eventReceiverMask; }
	}

	static List<UICamera> ActiveCameras()
	{
		List<UICamera> list = new List<UICamera>();
		foreach (UICamera uc in (UICamera[])Object.FindObjectsOfType(typeof(UICamera)))
			if (uc.enabled && uc.GetComponent<Camera>() != null) list.Add(uc);
		list.Sort((a, b) => b.GetComponent<Camera>().depth.CompareTo(a.GetComponent<Camera>().depth));
		return list;
	}

	static bool Raycast(Vector2 screenPoint, out RaycastHit hit)
	{
		foreach (UICamera uc in ActiveCameras())
		{
			Ray ray = uc.GetComponent<Camera>().ScreenPointToRay(screenPoint);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, uc.mask)) return true;
		}
		hit = new RaycastHit();
		return false;
	}

	static void Click(GameObject go)
	{
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// A tap on a screen point: the nearest collider under it receives the click.
	static void Tap(Vector2 screenPoint)
	{
		lastTouchPosition = screenPoint;
		RaycastHit hit;
		if (!Raycast(screenPoint, out hit)) return;
		lastHit = hit;
		Click(hit.collider.gameObject);
	}

	// A tap on a given object: the touch is put at its screen position, seen by the first
	// UI-enabled camera whose masks include its layer (else the main camera).
	static void TapObject(GameObject go)
	{
		if (go == null) return;
		Camera cam = null;
		foreach (UICamera uc in ActiveCameras())
		{
			if ((uc.mask & (1 << go.layer)) != 0)
			{
				cam = uc.GetComponent<Camera>();
				break;
			}
		}
		if (cam == null) cam = Camera.main;

		RaycastHit hit = new RaycastHit();
		if (cam != null)
		{
			Vector3 vp = cam.WorldToViewportPoint(go.transform.position);
			lastTouchPosition = new Vector2(vp.x * Screen.width, vp.y * Screen.height);
			RaycastHit onObject;
			if (Physics.Raycast(cam.ScreenPointToRay(lastTouchPosition), out onObject, Mathf.Infinity, 1 << go.layer)
				&& onObject.collider.gameObject == go)
				hit = onObject;
		}
		if (hit.collider == null) hit.point = go.transform.position;
		lastHit = hit;
		Click(go);
	}

	static void Drag(Vector2 from, Vector2 to)
	{
		lastTouchPosition = from;
		RaycastHit hit;
		if (!Raycast(from, out hit))
		{
			lastTouchPosition = to;
			return;
		}
		lastHit = hit;
		GameObject pressed = hit.collider.gameObject;
		pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Host.Step(Time.fixedDeltaTime);

		int steps = Mathf.Max(1, Mathf.CeilToInt((to - from).magnitude / dragStep));
		Vector2 previous = from;
		for (int i = 1; i <= steps; i++)
		{
			Vector2 current = Vector2.Lerp(from, to, (float)i / steps);
			lastTouchPosition = current;
			if (Raycast(current, out hit)) lastHit = hit;
			pressed.SendMessage("OnDrag", current - previous, SendMessageOptions.DontRequireReceiver);
			previous = current;
			Host.Step(Time.fixedDeltaTime);
		}
		pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}
}
