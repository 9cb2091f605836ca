/*
 * Runs the nested action with no agent when this component is enabled, or on disable instead when
 * playOnDisable is set.
 */
using UnityEngine;

public class ActionTriggererOnEnable : IAction {

	public IAction action;

	public bool playOnDisable;
	
	void OnEnable(){
		if(playOnDisable)
			return;
		
		if(action != null){
			action.Act(null);
		}
	}
	
	void OnDisable(){
		if(playOnDisable && action != null){
			action.Act(null);
		}
	}
}
