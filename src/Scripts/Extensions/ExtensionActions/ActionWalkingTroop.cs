/// <summary>
/// Resumes the SteeringAgent on the agent object by calling its Play.
/// </summary>
public class ActionWalkingTroop : IAction {
	public override void Act(UnityEngine.GameObject ag) {
        ag.GetComponent<SteeringAgent>().Play();
    }
}
