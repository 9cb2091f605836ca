using System.Collections.Generic;
using UnityEngine;

public class HealthiestTargetSelector : TargetSelector
{
	
	public bool helthiest = true;
	
    protected override Damageable InternalSelectBestTarget(List<Damageable> damageables)
    {
        float maxHeath = float.MaxValue;
		
		float minHeath = float.MinValue;

        Damageable target = null;

        foreach (Damageable damageable in damageables)
        {
            if (!damageable.isDead && !helthiest && damageable.health < maxHeath)
            {
                target = damageable;
                maxHeath = damageable.health;
            } else if (!damageable.isDead && helthiest && damageable.health > minHeath) {
                target = damageable;
                minHeath = damageable.health;
			}
        }

        return target;
    }
}
