/*
 * Sets the linked detector's collider radius back to its stored initialSize, which is captured at
 * Awake.
 */
using UnityEngine;

public class ActionRestoreRangeDetector : IAction {
	public ActionIncreaseRangeDetector actionIncreaseRangeDetector;

	public override void Act (GameObject agent){
		actionIncreaseRangeDetector.detectorCollider.radius = actionIncreaseRangeDetector.initialSize;
	}
}
