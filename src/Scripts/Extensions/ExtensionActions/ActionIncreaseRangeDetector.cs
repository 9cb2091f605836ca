/*
 * Each Act grows the sphere radius by sizePerSecond times the frame time, capped at maximumSize;
 * disabling restores the radius captured at Awake.
 */
using UnityEngine;

public class ActionIncreaseRangeDetector : IAction {
	public SphereCollider detectorCollider;

	public float initialSize;
	public float maximumSize = 5;
	public float sizePerSecond = 1;

	void Awake () {
		initialSize = detectorCollider.radius;
	}

	public override void Act (GameObject agent) {
		detectorCollider.radius += Time.deltaTime * sizePerSecond;
		detectorCollider.radius = Mathf.Min(detectorCollider.radius, maximumSize);
	}

	void OnDisable () {
		detectorCollider.radius = initialSize;
	}
}
