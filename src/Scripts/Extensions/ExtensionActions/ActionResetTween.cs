/*
 * Resets the assigned UI tweener, and enables it first unless shouldEnable is false.
 */
using UnityEngine;

public class ActionResetTween : IAction {

	public UITweener tweener;
	public bool shouldEnable = true;

	public override void Act (GameObject agent){
		if(tweener != null){
			if(shouldEnable){
				// enable it before resetting it
				tweener.enabled = true;
			}

			tweener.Reset();
		}
	}
}
