using UnityEngine;

public class ActionDestroyTroop : IAction {

	public override void Act(GameObject agent) {
		Troop troop = agent.GetComponent<Troop>();
        if (troop != null) {
            // Get Troop Manager
            GameObject troopManagerGO = GameObject.FindGameObjectWithTag("TroopManager");

            // Without an object tagged TroopManager, the troop is left untouched and its rigidbody
            // stays kinematic.
            if (troopManagerGO == null)
                return;

            TroopManager troopManager = troopManagerGO.GetComponent<TroopManager>();

            // Expects a TroopManager component on the tagged object.
            troopManager.DestroyTroop(troop);

            // Set the rigidbody as non kinematic 
            // so physics can act on it after this action
            agent.rigidbody.isKinematic = false;
        }
	}
}
