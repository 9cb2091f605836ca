/*
 * Adds a DamageDefense covering every damage type to the target's Damageable, and removes it on
 * reset or when the target dies.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefenseBoost : ISpell {
	
	protected Damageable damageable;
	protected DamageDefense defense;
	protected List<DamageDefense> defenses;
	public float defensePercentage = 10f;
	
	public override void CopyValuesFrom (ISpell spell)
	{
		base.CopyValuesFrom (spell);
		DefenseBoost defenseBoost = spell as DefenseBoost;
		if (defenseBoost != null) {
			defensePercentage = defenseBoost.defensePercentage;
		}
	}
	
	protected override void ApplyEffectInternal (GameObject target)
	{
		damageable = target.GetComponent<Damageable>();
		if (damageable == null) {
			Destroy(this);
			return;
		}
		defense = target.AddComponent<DamageDefense>();
		defense.defenseType = DamageType.Everything;
		defense.defensePercentage = defensePercentage;
		// The defense array has a fixed length, so it is rebuilt from a list with the new entry
		// appended; the list is kept for the reset.
		defenses = new List<DamageDefense>(damageable.damageDefenses);
		defenses.Add(defense);
		damageable.damageDefenses = new DamageDefense[defenses.Count];
		defenses.CopyTo(damageable.damageDefenses);
		damageable.listeners += OnEntityDeath;
	}
	
	void OnEntityDeath(Damageable damaged) {
		ResetEffect();
		Destroy(this);
	}
	
	protected override void ResetEffectInternal ()
	{
		if (damageable != null) {
			if (defenses != null) {
				defenses.Remove(defense);
				Destroy(defense);
				// Writes back the list captured when the boost was applied, minus the boost, so
				// entries added to the array after that point are not kept.
				damageable.damageDefenses = new DamageDefense[defenses.Count];
				defenses.CopyTo(damageable.damageDefenses);
			}
			damageable.listeners -= OnEntityDeath;
		}
	}
}
