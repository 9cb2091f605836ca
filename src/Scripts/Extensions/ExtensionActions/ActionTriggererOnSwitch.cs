/*
 * Runs the nested action, with no agent, the first time the assigned HitSwitch notifies its
 * listeners, whatever on or off state it reports.
 */
using UnityEngine;

public class ActionTriggererOnSwitch : IAction {
	public IAction action;
	public HitSwitch hitSwitch;
	
	void Start(){
		if(hitSwitch == null){
			Debug.Log("The swith is null, it may be an error ...");
			return;
		}
		
		hitSwitch.triggerListeners += OnSwitchTriggered;
	}

	/// <summary>
	/// This covers the case where the switch never fired, so the handler is still subscribed.
	/// </summary>
	void OnDestroy(){
		if(hitSwitch != null){
			hitSwitch.triggerListeners -= OnSwitchTriggered;
		}
	}
	
	public void OnSwitchTriggered(HitSwitch triggeredSwitch, bool isOn){
		// only trigger the action once, then stop listening to the switch
		hitSwitch.triggerListeners -= OnSwitchTriggered;
		
		action.Act(null);
	}
}
