/*
 * Every timeBeforeChangingDirection seconds, reverses the orbit direction if the agent moved too
 * little since the last check.
 */
using UnityEngine;

public class ActionUpdateOrbitDirection : IAction {

	protected float timeSinceLastChange;
	/// <summary>
	/// Starts at the zero vector, so the first check measures distance from the origin.
	/// </summary>
	protected Vector3 lastPositionChecked;
	
	public SteeringOrbit steeringOrbit;
	
	public float timeBeforeChangingDirection = 0.75f;
	/// <summary>
	/// A squared distance: 2 means any move shorter than about 1.41 units counts as stuck.
	/// </summary>
	public float sqrThreshold = 2f;

	public override void Act(GameObject agent){
		timeSinceLastChange += Time.deltaTime;
		
		if(timeSinceLastChange >= timeBeforeChangingDirection){
			
			// if the agent is stuck, change direction
			if( (lastPositionChecked - agent.transform.position).sqrMagnitude < sqrThreshold){
				steeringOrbit.shouldGoClockwise = !steeringOrbit.shouldGoClockwise;	
			}
			
			lastPositionChecked = agent.transform.position;
			timeSinceLastChange = 0;
		}
	}
}
