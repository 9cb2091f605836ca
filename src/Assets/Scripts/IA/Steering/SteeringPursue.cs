using UnityEngine;

/// <summary>
/// Seeks where the pursued agent will be, predicted from its velocity (at most maxPredictionTime ahead)
/// </summary>
public class SteeringPursue : ISteeringAlgorithm {
	public KinematicAgent pursueTarget;
	public float maxPredictionTime = 1f;

	public override Vector3 getLinearSteering() {
		if (pursueTarget == null || agent == null) {
			return Vector3.zero;
		}
		Vector3 targetPosition = pursueTarget.transform.position;
		float distance = (targetPosition - agent.transform.position).magnitude;
		float speed = agent.velocity.magnitude;
		float prediction = maxPredictionTime;
		if (speed > distance / maxPredictionTime) {
			prediction = distance / speed;
		}
		return SeekPoint(targetPosition + pursueTarget.velocity * prediction);
	}
}
