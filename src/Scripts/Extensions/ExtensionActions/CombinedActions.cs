/*
 * Runs every action in the array, in order, on the same agent.
 */
using UnityEngine;

public class CombinedActions : IAction {
	public IAction[] actions;
	
	public override void Act(GameObject agent){
		foreach(IAction action in actions){
			action.Act(agent);
		}
	}
}
