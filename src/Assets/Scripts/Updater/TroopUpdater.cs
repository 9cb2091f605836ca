/*
 * Applies one level's upgrades to a troop in order: weapon, then health, then defenses. Each step
 * runs only when both its updater and the troop's matching part exist.
 */
using UnityEngine;

public class TroopUpdater : MonoBehaviour {
	
	public int level = 1;
	
	public WeaponUpdater weaponUpdater;
	
	public HealthUpdater healthUpdater;
	
	public DefensesUpdater defensesUpdater;
	
	private GameObject troopObject;

	public EntityCost cost;
	
	public void UpdateTroop(Troop troop) {
		if (troop == null) {
			return;
		}
		Debug.Log ("[" + troop.gameObject + "]Subo level");
		
		if (weaponUpdater != null) {
			Weapon weapon = troop.weapon;
			if (weapon != null) {
				weaponUpdater.UpdateWeapon(weapon);
			}
		}
		
		if (healthUpdater != null) {
			Damageable damageable = troop.damageable;
			if (damageable != null) {
				healthUpdater.UpdateHealth(damageable);
			}
		}
		
		if (defensesUpdater != null) {
			Damageable damageable = troop.damageable;
			if (damageable != null) {
				// The existing defense array is handed over as is; nothing is assigned back to the
				// damageable here.
				defensesUpdater.UpdateDefenses(damageable.damageDefenses);
			}
		}
	}
}
