using UnityEngine;

public class ActionStopAttack : IAction {
    public Attacker attacker;
	
	public override void Act(GameObject agent){
		if(attacker != null){
			// Only the target is cleared. The attacker's other state is left as is.
			attacker.target = null;	
		}
		
		// Set the rigidbody as non kinematic 
		// so physics can act on it after this action
		agent.rigidbody.isKinematic = false;
	}
}
