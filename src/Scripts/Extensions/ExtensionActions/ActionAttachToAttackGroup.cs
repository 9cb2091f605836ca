using UnityEngine;

public class ActionAttachToAttackGroup : IAction {
    public Troop troop;

    /// <summary>
    /// Does nothing when troop is unassigned. Each enemy owns at most one AttackingGroup, stored on
    /// the enemy, so every troop attacking it shares that group.
    /// </summary>
    public override void Act(GameObject agent){

        if (troop != null) {
            // if not attacking group and there are enemies at range
            if (troop.attackingGroup == null)  {
                // if not target, set the closest
                if (troop.attacker.target == null && troop.attackRangeDetector.target != null) {
                    // The detector's target is used only when the attacker has no target yet, so
                    // an existing target is never replaced here.
                    troop.attacker.target = troop.attackRangeDetector.target.GetComponent<Damageable>();
                }

                // if there is target, subscribe it to an attack group
                if (troop.attacker.target != null) {
                    AttackingGroup attackingGroup = null;

                    // try to find if enemy already has an attacking group
                    // to take that instead of create one

                    Enemy enemy = troop.attacker.target.GetComponent<Enemy>();
                    // A target without an Enemy component leaves attackingGroup null, so the troop
                    // attacks without joining any group.
                    if (enemy != null) {
                        // search in existing groups
                        attackingGroup = enemy.attackingGroup;

                        // if there's no attacking group, create a new one
                        if (attackingGroup == null) {
                            // The group is added to the enemy's own object and registered on the
                            // enemy, so troops arriving later reuse it instead of creating
                            // another.
                            attackingGroup = enemy.gameObject.AddComponent<AttackingGroup>();
                            attackingGroup.groupTarget = enemy;
                            enemy.attackingGroup = attackingGroup;
                        }
                    }
                    
                    if (attackingGroup != null) {
                        // Adding the troop comes before resetting, so the reset includes the new
                        // member.
                        attackingGroup.AddTroop(troop);
                        attackingGroup.ResetGroup();
                    }
                }
            }
            // otherwise, is attacking ...
            else {
                // Already in a group: a missing detector target, or the same enemy, only resets
                // the current group.
                Enemy enemy = troop.attackRangeDetector.target != null ? troop.attackRangeDetector.target.GetComponent<Enemy>() : null;
                
                // if it is a new target, reassign it a new position relative to others
                if (enemy == null || troop.attackingGroup.groupTarget == enemy) {
                    // if there's no new target or is already the same, reset group
                    troop.attackingGroup.ResetGroup();
                }
                else if (enemy != null) { // changing attacking group
                    
                    // A different enemy: join or create that enemy's group, following the same
                    // rules as the first branch.
                    AttackingGroup attackingGroup = enemy.attackingGroup;
                    
                    if (attackingGroup == null) {
                        attackingGroup = enemy.gameObject.AddComponent<AttackingGroup>();
                        attackingGroup.groupTarget = enemy;
                        enemy.attackingGroup = attackingGroup;
                    }
                    
                    if (attackingGroup != null) {
                        attackingGroup.AddTroop(troop);
                        attackingGroup.ResetGroup();
                    }
                }
            }
        }
    }
}
