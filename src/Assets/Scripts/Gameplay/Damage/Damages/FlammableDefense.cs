/*
 * On fire-subtype damage, fires the optional explosive weapon at the target and forces the
 * target's death; it returns 0 for any damage.
 */
using UnityEngine;

public class FlammableDefense : DamageDefense {
	
	public ExplosiveWeapon explosiveWeapon;
	
	public override float SubstractedDamage (Damage damage, Damageable damageable)
	{
		if (damage.subType == DamageSubType.Fire) {
			if (explosiveWeapon != null) {
				explosiveWeapon.Attack(damageable);
			}
			damageable.ForceDead();
		}
		return 0;
	}
}
