using UnityEngine;

/// <summary>
/// Attacks its target with its weapon (the weapon keeps its own rate). With no target it asks
/// its delegate for one; when the target dies it drops it and tells the delegate.
/// </summary>
public class Attacker : MonoBehaviour {
	public Weapon weapon;
	public AttackerDelegate attackerDelegate;

	protected Damageable mTarget;

	public Damageable target {
		get {
			return mTarget;
		}
		set {
			if (mTarget != null) {
				mTarget.listeners -= OnTargetDead;
			}
			mTarget = value;
			if (mTarget != null) {
				mTarget.listeners += OnTargetDead;
			}
		}
	}

	public void Attack() {
		if (target == null && attackerDelegate != null) {
			target = attackerDelegate.SelectTarget();
		}
		if (target == null || target.isDead || weapon == null) {
			return;
		}
		weapon.Attack(target);
	}

	void OnTargetDead(Damageable dead) {
		target = null;
		if (attackerDelegate != null) {
			attackerDelegate.OnEntityDead(dead);
		}
	}

	void OnDestroy() {
		target = null;
	}
}
