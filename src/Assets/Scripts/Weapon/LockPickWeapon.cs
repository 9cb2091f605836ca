/*
 * Deals normal damage, then applies the same damages to the openness of any door in the target's
 * hierarchy.
 */
using UnityEngine;

public class LockPickWeapon : Weapon {
	
	protected override void DealDamage (Damageable damageable)
	{
		base.DealDamage (damageable);
		Door door = damageable.gameObject.GetComponentInChildren<Door>();
		if (door != null) {
			door.opennessDamageable.ReceiveDamage(damages);
		}
	}
}
