/*
 * Steers its agent at full speed straight away from target, the negated seek, and gives zero
 * without target or agent.
 */
using UnityEngine;

public class SteeringFlee : ISteeringAlgorithm {
	public Transform target;

	public override Vector3 getLinearSteering() {
		if (target == null || agent == null) {
			return Vector3.zero;
		}
		return -SeekPoint(target.position);
	}
}
