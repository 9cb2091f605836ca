/*
 * Stops the assigned steering agent and makes the acting object's rigidbody kinematic; it can also
 * replace the seek path with an empty list.
 */
using UnityEngine;

public class ActionStopTroop : IAction {

	public SteeringAgent ag;
	public bool clearPath;

	public override void Act(GameObject agent){
		ag.Stop();
        // disable physics
        agent.rigidbody.isKinematic = true;

        if (clearPath) {
            SteeringSeekPath seek = ag.GetComponentInChildren<SteeringSeekPath>();
            if (seek != null) {
                seek.path = new System.Collections.Generic.List<Vector3>();
            }
        }
	}
}
