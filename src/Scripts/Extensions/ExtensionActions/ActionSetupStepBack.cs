/// <summary>
/// Makes the flee steering run from the troop's detected target; with no troop or no target, the
/// flee target stays unchanged.
/// </summary>
public class ActionSetupStepBack : IAction {
    public Troop troop;
    public SteeringFlee steeringFlee;

    public override void Act(UnityEngine.GameObject agent){
        // if target is assigned, go away
        if (troop != null && troop.attackRangeDetector.target != null) {
            steeringFlee.target = troop.attackRangeDetector.target.transform;
        }
    }
}
