/*
 * Picks the living target with the highest health, or the lowest when the flag is false. On ties
 * the first one found is kept, and it returns null if every entity is dead.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealthiestTargetSelector : TargetSelector
{
	
	public bool helthiest = true;
	
    protected override Damageable InternalSelectBestTarget(List<Damageable> damageables)
    {
        float lowestHealth = float.MaxValue;
		
		float highestHealth = float.MinValue;

        Damageable target = null;

        foreach (Damageable damageable in damageables)
        {
            // Dead entities are skipped in both modes.
            if (!damageable.isDead && !helthiest && damageable.health < lowestHealth)
            {
                target = damageable;
                lowestHealth = damageable.health;
            } else if (!damageable.isDead && helthiest && damageable.health > highestHealth) {
                target = damageable;
                highestHealth = damageable.health;
			}
        }

        return target;
    }
}
