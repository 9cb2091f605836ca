/*
 * Chooses an attack target from a list. A null or empty list gives null. Otherwise the first
 * entity flagged as a priority wins. Failing that, a subclass rule applies, and the base rule
 * takes the first entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetSelector : MonoBehaviour
{
    public virtual Damageable SelectBestTarget(List<Damageable> damageables)
    {
        if (damageables == null || damageables.Count == 0)
        {
            return null;    
        }

        Damageable priorityTargetCandidate =  PriorityTarget(damageables);
        if (priorityTargetCandidate != null) {
            return priorityTargetCandidate;
        }

        // Subclasses override only this step, so the empty check and priority rule hold for them
        // all.
        return InternalSelectBestTarget(damageables);
    }

    protected virtual Damageable InternalSelectBestTarget(List<Damageable> damageables)
    {
        return damageables[0];
    }
	
	public Damageable PriorityTarget(List<Damageable> damageables)
    {
        for (int i = 0; i < damageables.Count; i++)
        {
            if (damageables[i].isPriorityTarget)
            {
                return damageables[i];        
            }    
        }
        return null;
    }
}
