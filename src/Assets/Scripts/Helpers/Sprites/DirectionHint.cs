/*
 * Places a sign prefab offsetFromCenter away from this object for each direction flag that is set,
 * either on enable or whenever Show is called.
 */
using UnityEngine;

public class DirectionHint : MonoBehaviour {
	public GameObject signPrefab;
	public bool left;
	public bool up;
	public bool right;
	public bool down;
	public float offsetFromCenter = 1;
	public bool shouldDisplayOnEnable;
	
	void OnEnable() {
		if (shouldDisplayOnEnable) {
			Show();
		}
	}
	
	public void Show() {
		if (left) {
			InstantiateSign(-90,offsetFromCenter);
		}
		if (up) {
			InstantiateSign(0,offsetFromCenter);
		}
		if (right) {
			InstantiateSign(90,offsetFromCenter);
		}
		if (down) {
			InstantiateSign(180,offsetFromCenter);
		}
	}
	
	protected void InstantiateSign(float rotation, float offset) {
		GameObject sign = GameObjectUtils.Instantiate (signPrefab);
		sign.transform.position = transform.position;
		sign.transform.Translate(Vector3.forward*offsetFromCenter,Space.Self);
		// Rotates about world up around this object's centre: 0 keeps the sign ahead, 90 and -90
		// swing it to the right or left, and 180 puts it behind.
		sign.transform.RotateAround(transform.position,Vector3.up,rotation);
		sign.transform.parent = null;
	} 
}
