/// <summary>
/// Makes sure the troop is in an attacking group: when it has none, a new AttackingGroup is added
/// to the troop's object and the troop joins it; otherwise the existing group gives the troop an
/// attack index.
/// </summary>
public class ActionSelectOrbitDirection : IAction {
	public Troop troop;
	public SteeringOrbit steeringOrbit;

    public override void Act(UnityEngine.GameObject agent){
        if (troop != null && steeringOrbit != null) {
            // assign attacker to a group, or create one
            if (troop.attackingGroup == null) {
                AttackingGroup attackingGroup = troop.gameObject.AddComponent<AttackingGroup>();
                attackingGroup.AddTroop(troop);
            }
            else {
                troop.attackingGroup.AssignAttackIndexToTroop( troop );
            }
        }
    }
}
