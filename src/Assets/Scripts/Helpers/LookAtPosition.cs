using UnityEngine;

/// <summary>
/// Turns transformToRotate (its own transform by default) toward the world point target,
/// at rotationSpeed degrees per second
/// </summary>
public class LookAtPosition : MonoBehaviour {
	public Vector3 target;
	public Transform transformToRotate;
	public float rotationSpeed = 360f;

	void Update() {
		if (transformToRotate == null) {
			transformToRotate = transform;
		}
		Vector3 direction = target - transformToRotate.position;
		if (direction.sqrMagnitude < 0.0001f) {
			return;
		}
		transformToRotate.rotation = Quaternion.RotateTowards(transformToRotate.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
	}
}
