/*
 * Picks a random entry from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomTargetSelector : TargetSelector
{
    
    protected override Damageable InternalSelectBestTarget(List<Damageable> damageables)
    {
        // Integer Random.Range excludes the upper bound.
        return damageables[Random.Range(0, damageables.Count)];
    }
}
