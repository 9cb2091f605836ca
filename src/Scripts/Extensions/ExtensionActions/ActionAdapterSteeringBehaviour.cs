using UnityEngine;

/// <summary>
/// Adapter used to adapt a steering behaviour to an agent, so the steering behaviour will
/// use the actual agent kinematic properties for its calculations
/// </summary>
public class ActionAdapterSteeringBehaviour : IAction {
	
	/// <summary>
	/// Assigned in the inspector; this action links it to whichever KinematicAgent it is applied
	/// to.
	/// </summary>
	public ISteeringAlgorithm steeringAlgorithm;
	
	/// <summary>
	/// Acts the kinematic behaviour
	/// </summary>
	public override void Act(GameObject agent){
		// If agent or steering algorithm null, do nothing
		if(agent == null || steeringAlgorithm == null)
			return;
		
		// first, set the kinematic agent on the steering algorithm 
		// then, sets the steering algorithm on the kinematic agent
		KinematicAgent kAgent = agent.GetComponent<KinematicAgent>();
		// The link goes both ways: the algorithm reads this agent's kinematic state, and the agent
		// steers with this algorithm. Playing starts only after both are set.
		if(kAgent != null){
			steeringAlgorithm.agent = kAgent;
			kAgent.steeringAlgorithm = steeringAlgorithm;
			kAgent.Play();
		}

		// Disable kinematic from the rigid body so the physics can act normaly
        agent.rigidbody.isKinematic = false;
	}
}
