/*
 * An attacker's hooks: one chooses a target and one handles a target's death.
 */
using UnityEngine;

public interface AttackerDelegate {
	Damageable SelectTarget();
	void OnEntityDead(Damageable target);
}
