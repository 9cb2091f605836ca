using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows the points of the path in order and stops on the last one (hasArrived).
/// Setting hasArrived stops it too.
/// </summary>
public class SteeringSeekPath : ISteeringAlgorithm {
	public List<Vector3> mPath = new List<Vector3>();
	public bool hasArrived;

	protected int currentPoint;

	public List<Vector3> path {
		get {
			return mPath;
		}
		set {
			mPath = value != null ? value : new List<Vector3>();
			currentPoint = 0;
			hasArrived = mPath.Count == 0;
		}
	}

	public override Vector3 getLinearSteering() {
		if (hasArrived || agent == null || Time.deltaTime <= 0f) {
			return Vector3.zero;
		}
		Vector3 position = agent.transform.position;
		while (currentPoint < mPath.Count && (mPath[currentPoint] - position).sqrMagnitude < 0.0001f) {
			currentPoint++;
		}
		if (currentPoint >= mPath.Count) {
			hasArrived = true;
			return Vector3.zero;
		}
		// the velocity that lands on the point this frame; the agent clamps it by maxSpeed
		return (mPath[currentPoint] - position) / Time.deltaTime;
	}
}
