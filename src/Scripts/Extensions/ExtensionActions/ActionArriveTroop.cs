public class ActionArriveTroop : IAction {
	public SteeringSeekPath steeringSeekPath;

	/// <summary>
	/// Expects steeringSeekPath to be assigned and the agent to carry a SteeringAgent.
	/// </summary>
	public override void Act(UnityEngine.GameObject agent) {
		// when arriving if in fact seek path behaviour, then set hasArrived flag to true 
		// so the TroopAI can pass to the next state
        steeringSeekPath.hasArrived = true;

		// stops the troop agent
        agent.GetComponent<SteeringAgent>().Stop();
	}
}
