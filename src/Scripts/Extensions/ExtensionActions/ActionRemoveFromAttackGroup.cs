using UnityEngine;

public class ActionRemoveFromAttackGroup : IAction {
    public Troop troop;

    /// <summary>
    /// Clears both sides: the group drops the troop first, then the troop drops the group.
    /// </summary>
    public override void Act(GameObject agent) {

        // if troop exists and has attacking group assigned
        if (troop != null && troop.attackingGroup != null) {
            // remove troop from attacking group
            troop.attackingGroup.RemoveTroop(troop);
            // remove attakcing group from troop
            troop.attackingGroup = null;
        }
    }
}
