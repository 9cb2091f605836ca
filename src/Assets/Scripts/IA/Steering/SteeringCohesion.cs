using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps selected squads together: steers toward the centre of the targets
/// </summary>
public class SteeringCohesion : ISteeringAlgorithm {
	public List<GameObject> targets = new List<GameObject>();

	public override Vector3 getLinearSteering() {
		if (agent == null) {
			return Vector3.zero;
		}
		Vector3 centre = Vector3.zero;
		int count = 0;
		foreach (GameObject target in targets) {
			if (target != null) {
				centre += target.transform.position;
				count++;
			}
		}
		if (count == 0) {
			return Vector3.zero;
		}
		return centre / count - agent.transform.position;
	}
}
