/*
 * Attaches a spell effect to the damaged object, either as a new instance of a prefab or from the
 * template spell, starts that effect, then applies the normal damage.
 */
using UnityEngine;

public class SpellDamage : Damage {
	
	public ISpell spell;
	public GameObject spellPrefab;
	protected ISpell spellCopy;
	public bool shouldInstantiate;
	
	public override float ApplyDamage(Damageable damageable) {
		if (shouldInstantiate) {
			spellCopy = ISpell.AttachEffectInstantiate(spellPrefab,damageable.gameObject);
			if (spell != null) {
				spellCopy.CopyValuesFrom(spell);
			}
		} else {
			spellCopy = ISpell.AttachEffect(spell,damageable.gameObject);
		}
		// This runs after the values are copied, so a subclass's settings replace the copied ones,
		// and before ApplyEffect, so the effect starts with them.
		ResetSpell();
		spellCopy.ApplyEffect(damageable.gameObject);
		return base.ApplyDamage(damageable);
	}
	
	protected virtual void ResetSpell() {
	}
}
