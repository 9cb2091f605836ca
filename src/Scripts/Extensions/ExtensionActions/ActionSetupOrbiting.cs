using UnityEngine;

public class ActionSetupOrbiting : IAction {

    public Troop troop;
    public SteeringSeek steeringSeek;
    public SteeringOrbit steeringOrbit;
    public MovementTrigger movementTrigger;

    public override void Act(GameObject agent) {

        // Needs movementTrigger assigned whenever troop is.
        if (troop != null) {
            
            // Remove the destroyed troops from the list 
            movementTrigger.targets.RemoveAll(o => o == null);

            // search for any troops near
            for (int i = 0; i < movementTrigger.targets.Count; i++) {
                
                Transform target = movementTrigger.targets[i];
                
                if (target == null)
                    continue;
                
                // search for troop
                Troop otherTroop = target.GetComponent<Troop>();
                // if is a troop and have attacking group assigned, join it!
                if (otherTroop != null && otherTroop.attackingGroup != null && otherTroop.attackingGroup.groupTarget != null) { 
                    // Joins only the first nearby troop whose group has a target. The remaining
                    // entries are not checked.
                    otherTroop.attackingGroup.AddTroop( troop );

                    // assign orbit target
                    if (steeringSeek != null) {
                        // The seek target becomes the shared group target.
                        steeringSeek.target = otherTroop.attackingGroup.groupTarget.transform;	
                    }

                    // assign new orbit target
                    if (steeringOrbit != null) {
                        // The direction is chosen relative to the other troop's slot in the group.
                        steeringOrbit.shouldGoClockwise = otherTroop.attackingGroup.IsEmptySlotClockwiseFromTroop( otherTroop );
                    }

                    // return, so we only search for the first troop
                    return;
                }
            }
        }
    }
}
