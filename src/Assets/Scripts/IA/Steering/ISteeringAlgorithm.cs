using UnityEngine;

/// <summary>
/// Base of the steering behaviours: gives the linear steering (a velocity) for its agent
/// </summary>
public class ISteeringAlgorithm : MonoBehaviour {
	public KinematicAgent agent;

	public virtual Vector3 getLinearSteering() {
		return Vector3.zero;
	}

	// full speed toward a point
	protected Vector3 SeekPoint(Vector3 point) {
		return (point - agent.transform.position).normalized * agent.maxSpeed;
	}
}
