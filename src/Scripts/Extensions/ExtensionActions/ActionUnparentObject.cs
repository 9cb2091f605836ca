/// <summary>
/// Detaches the agent from its parent, or detaches this object when no agent is given.
/// </summary>
public class ActionUnparentObject : IAction {

	public override void Act (UnityEngine.GameObject agent) {
		if(agent != null) {
			agent.transform.parent = null;
		}
		else {
			transform.parent = null;
		}
	}
}
