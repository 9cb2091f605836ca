using UnityEngine;

/// <summary>
/// Circles around the seek target, clockwise or not seen from above
/// </summary>
public class SteeringOrbit : SteeringSeek {
	public bool shouldGoClockwise;

	public override Vector3 getLinearSteering() {
		if (target == null || agent == null) {
			return Vector3.zero;
		}
		Vector3 toTarget = target.position - agent.transform.position;
		Vector3 tangent = new Vector3(toTarget.z, 0f, -toTarget.x);
		if (shouldGoClockwise) {
			tangent = -tangent;
		}
		return tangent.normalized * agent.maxSpeed;
	}
}
