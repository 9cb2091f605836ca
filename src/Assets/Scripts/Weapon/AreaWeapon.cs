/*
 * Damages every entity in the range detector, not only the single target it is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaWeapon : Weapon
{
    public AreaRangeDetector rangeDetector;

    private void OnEnable()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        if (rangeDetector == null) {
            rangeDetector = GetComponent<AreaRangeDetector>();
        }
    }

    protected override void DealDamage(Damageable damageable_)
    {
		List<Damageable> damageables = rangeDetector.targets;
		
		int targetCount = damageables.Count;
		// Kills remove entities from the list during the loop, so the index steps back by the
		// number removed. For example, at index 0 with one removal it drops to -1, then the
		// increment brings it back to 0, which now holds the next entity.
		for (int i = 0; i < damageables.Count; i = Mathf.Max(-1, i) + 1) {
			base.DealDamage(damageables[i]);
			i -= (targetCount - damageables.Count);
			targetCount = damageables.Count;
		}
    }
}
