/*
 * Stores the acting object's SteeringAgent and starts a coroutine that waits secondsBrake seconds.
 */
using System.Collections;

public class BrakeTroop : IAction {
	public SteeringSeekPath steeringSeekPath;
	public float secondsBrake = 1;
	protected SteeringAgent agent;

	public override void Act(UnityEngine.GameObject ag) {
        agent = ag.GetComponent<SteeringAgent>();
        StartCoroutine( brakeAgent() );
    }

    IEnumerator brakeAgent() {
        yield return new UnityEngine.WaitForSeconds(secondsBrake);
    }
}
