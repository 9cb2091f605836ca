/*
 * A Troop that can also hold a ranged target, set by name through the "SetAttackTarget" and
 * "SetNoAttackTarget" messages. The target is pushed into the linked condition and action
 * components. When the attacker asks for a target, it gets this ranged target while the target is
 * in range, and otherwise the base attackTarget.
 */
using UnityEngine;

public class RangedTroop : Troop, AttackerDelegate{

	public ConditionCheckEnemyInRange conditionEnemyInRange;

	public ConditionToDead conditionDeadTarget;
	
	public ActionForceSetAttackerTarget actionForceTarget;
	
	protected Damageable rangedAttackTarget;
	
	Damageable AttackerDelegate.SelectTarget() {
        // The ranged target wins only while conditionEnemyInRange.Test() passes, so that component
        // must be assigned whenever a ranged target is set.
        if (rangedAttackTarget != null && conditionEnemyInRange.Test()) {
			return rangedAttackTarget;
		} else if (attackTarget != null) {
			return attackTarget.GetComponent<Damageable>();
		}
		return null;
	}
	
	protected override void Start() {
		// Because the class re-declares AttackerDelegate, registering this object makes the
		// attacker use this class's SelectTarget.
		if (attacker != null) {	
			attacker.attackerDelegate = this;
		}
	}
	
	void SetAttackTarget(Damageable target) {
		if (conditionDeadTarget != null) {
			conditionDeadTarget.damageable = target;
		}
		if (conditionEnemyInRange != null) {
			conditionEnemyInRange.target = target;
		}
		
		if (actionForceTarget != null) {
			actionForceTarget.target = target;
		}
		
		rangedAttackTarget = target;

        // Flashes the new target's Selectable so the player sees what was picked.
        if (rangedAttackTarget != null) {
            Selectable selectTarget = target.gameObject.GetComponent<Selectable>();
            if (selectTarget != null) selectTarget.SelectMeForTime();
        }
	}
	
	void SetNoAttackTarget() {
		// Passing null clears the target from every linked component as well as from this troop.
		SetAttackTarget(null);
	}
}
