using UnityEngine;

/// <summary>
/// Multiplies every damage amount on the target's weapons by boostPercentage, or on the weapons
/// under this object's parent if the target has none, and divides them back on reset. With 1.2, an
/// amount of 10 becomes 12 and then returns to 10.
/// </summary>
public class AttackBoost : ISpell {
	
	protected Weapon[] weapons;
	public float boostPercentage = 1.2f;
	
	public override void CopyValuesFrom (ISpell spell)
	{
		base.CopyValuesFrom (spell);
		AttackBoost attackBoost = spell as AttackBoost;
		if (attackBoost != null) {
			boostPercentage = attackBoost.boostPercentage;
		}
	}
	
	protected override void ApplyEffectInternal (GameObject target)
	{
		weapons = target.GetComponentsInChildren<Weapon>();
		if (weapons == null || weapons.Length == 0) {
			if (transform.parent != null) {
				weapons = transform.parent.GetComponentsInChildren<Weapon>();
			}
		}
		if (weapons == null || weapons.Length == 0) {
			// Destroy is deferred to the end of the frame, so the loop below still runs, over an
			// empty array.
			Destroy (this);
		}
		Weapon weapon = null;
		for (int i = 0; i < weapons.Length; i++) {
			weapon = weapons[i];
			for (int j = 0; j < weapon.damages.Length ; j++) {
				weapon.damages[j].amount *= boostPercentage;
			}
		}
	}
	
	protected override void ResetEffectInternal ()
	{
		if (weapons != null) {
			Weapon weapon = null;
			for (int i = 0; i < weapons.Length; i++) {
				weapon = weapons[i];
				for (int j = 0; j < weapon.damages.Length ; j++) {
					weapon.damages[j].amount /= boostPercentage;
				}
			}
		}
	}
}
