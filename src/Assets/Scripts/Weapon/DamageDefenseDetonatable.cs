/*
 * Explosive demolition damage makes this defense return minus the factor times the raw damage; raw
 * 10 gives -50 by default. Any other damage returns 0.
 */
using UnityEngine;

public class DamageDefenseDetonatable : DamageDefense {
	
	public float detonationDamageFactor = 5.0f;
	
	public override float SubstractedDamage (Damage damage, Damageable damageable)
	{
		if (damage.subType == DamageSubType.Explosive && damage.type == DamageType.Demolition) {
			return -detonationDamageFactor * damage.GetRawDamage();
		}
		return 0f;
	}
	
}
