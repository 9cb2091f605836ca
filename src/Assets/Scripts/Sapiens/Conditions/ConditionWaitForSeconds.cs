using UnityEngine;

/// <summary>
/// True once secondsToWait (scaled time) have passed since the condition was initialized
/// </summary>
public class ConditionWaitForSeconds : ICondition {
	public float secondsToWait = 1f;

	protected float startTime;

	public override void OnInitializeCondition() {
		startTime = Time.time;
	}

	public override bool Test() {
		return Time.time - startTime >= secondsToWait;
	}
}
