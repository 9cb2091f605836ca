using UnityEngine;

/// <summary>
/// This action sets a new destination to the troop path seek behaviour
/// </summary>
public class ActionSetNewPathTarget : IAction {
    public Vector3 targetPosition;

    /// <summary>
    /// Needs both a Troop on the agent and a SteeringSeekPath under it. Otherwise the current path
    /// is kept.
    /// </summary>
    public override void Act(GameObject agent) {
        // find troop component
        Troop troop = agent.GetComponent<Troop>();

        if (troop == null)
            return;

        // get steering seek path behaviour
        SteeringSeekPath ssp = agent.GetComponentInChildren<SteeringSeekPath>();

        if (ssp == null)
            return;
        
        // calculate path to target position
        bool shouldPlay;
        // The shouldPlay result is ignored. The path is replaced in every case.
        ssp.path = troop.CalculatePathTo(targetPosition, out shouldPlay);
    }
}
