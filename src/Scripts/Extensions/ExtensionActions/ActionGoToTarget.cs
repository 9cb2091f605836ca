/*
 * Points the troop's seek-path steering at the current target of its attack range detector, either
 * along a path the troop calculates or as a straight line.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionGoToTarget : IAction {

    public Troop troop;
    public bool useStraightPath;

    public override void Act(GameObject agent) {
        
        // Target not found
        if (troop.attackRangeDetector.target == null)
            return;

        GameObject go = troop.attackRangeDetector.target.gameObject;
        
        // Get Seek Path Steering Behaviour
        SteeringSeekPath ssp = troop.GetComponentInChildren<SteeringSeekPath>();

        if (ssp == null)
            return;
        
        if (!useStraightPath) { 
            bool shouldMove = false;
            // The out flag is required by CalculatePathTo, and its value is not read afterwards.
            ssp.path = troop.CalculatePathTo(go.transform.position, out shouldMove);
        }
        else {
            // A two-point path from where the troop and target are now; later target movement is
            // not followed.
            ssp.path = new System.Collections.Generic.List<Vector3>( new Vector3[] {troop.transform.position, go.transform.position} );
        }
    }
}
