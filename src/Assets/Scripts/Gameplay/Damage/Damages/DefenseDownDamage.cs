/*
 * Lowers every positive defense percentage on the target by percentageDown and clamps all of them
 * at zero, then applies the normal damage; a zero percentageDown skips the loop.
 */
using UnityEngine;
public class DefenseDownDamage : Damage {
	public float percentageDown;
	
	public override float ApplyDamage(Damageable damageable) {
		if (percentageDown != 0) {
			for (int i = 0; i < damageable.damageDefenses.Length; i++) {
				DamageDefense defense = damageable.damageDefenses[i];
				
				if (defense.defensePercentage > 0) {
					damageable.damageDefenses[i].defensePercentage -= percentageDown;
				}
				// The clamp changes the stored defense, since it refers to the same element: 10
				// minus 25 gives -15, which is kept as 0.
				defense.defensePercentage = Mathf.Max(defense.defensePercentage,0);
			}
		}
		
		return base.ApplyDamage(damageable);
	}
}
