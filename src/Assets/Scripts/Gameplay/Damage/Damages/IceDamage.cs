/*
 * Spell damage that overwrites the attached SlowDown's slow strength and duration with its own
 * values before the effect starts.
 */
using UnityEngine;

public class IceDamage : SpellDamage {
	
	public float slowPercentage = .5f;
	public float slowTime = 5f;
	
	protected override void ResetSpell ()
	{
		SlowDown slowDown = spellCopy as SlowDown;
		slowDown.timeOfEffect = slowTime;
		slowDown.slowPercentage = slowPercentage;
	}
}
