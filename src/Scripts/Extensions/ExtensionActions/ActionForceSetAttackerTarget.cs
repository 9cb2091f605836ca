/*
 * Puts the stored target, which may be null, on the agent's Attacker; SetTarget and SetNoTarget
 * change the stored target.
 */
using UnityEngine;

public class ActionForceSetAttackerTarget : IAction {
	public Damageable target;

	public override void Act(GameObject agent){
		Attacker attacker = agent.GetComponent<Attacker>();
		if(attacker != null){
			attacker.target = target;
		}
	}

	public void SetTarget(Damageable target_){
		target = target_;
	}

	public void SetNoTarget(){
		target = null;
	}
}
