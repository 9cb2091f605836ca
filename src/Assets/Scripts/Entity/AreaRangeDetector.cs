/*
 * Keeps a live list of damageable entities inside this object's trigger volume, filtered by army
 * and by one ignored entity. Entering adds the entity and subscribes to its death event. Leaving
 * or dying removes it from the list. Disabling unsubscribes from every listed entity and empties
 * the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaRangeDetector : MonoBehaviour
{
    public bool allowFriendlyFire;

    public Damageable ignoreTarget;
    
    public List<Damageable> targets = new List<Damageable>();

    public ArmyType armyType = ArmyType.Wizard;

	private void OnTriggerEnter(Collider other)
	{
		if (other != null) {
			Damageable damageable = other.GetComponentInChildren<Damageable>();
			if (damageable != null && damageable != ignoreTarget) {
				// With friendly fire on, same-army entities are tracked too; otherwise only other
				// armies are.
				if (allowFriendlyFire || armyType != damageable.entityArmy) {
					targets.Add(damageable);
					damageable.listeners += new Damageable.EntityDeath(EntityDeath);
				}
			}
		}
	}
	
	private void OnTriggerExit (Collider other)
	{
		if (other != null) {
			Damageable damageable = other.GetComponentInChildren<Damageable>();
			if (damageable != null && damageable != ignoreTarget) {
				targets.Remove(damageable);
				damageable.listeners -= new Damageable.EntityDeath(EntityDeath);
			}
		}
	}
	
	private void EntityDeath(Damageable damaged)
	{
		if (damaged != null && targets.Contains(damaged)) {
			targets.Remove(damaged);
		}
	}
	
	private void OnDisable()
	{
		foreach (Damageable damageable in targets) {
			if (damageable != null) {
				damageable.listeners -= new Damageable.EntityDeath(EntityDeath);
			}
		}
		targets.Clear();
	}
}
