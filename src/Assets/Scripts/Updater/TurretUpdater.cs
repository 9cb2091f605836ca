/*
 * Upgrades a turret by passing the first weapon found in its hierarchy to the weapon updater, when
 * both exist.
 */
using UnityEngine;

public class TurretUpdater : MonoBehaviour {
	
	public WeaponUpdater weaponUpdater;
	
	private GameObject turretObject;
	
	public void UpdateTurret(Turret turret) {
		if (turret == null) {
			return;
		}
		
		if (weaponUpdater != null) {
			Weapon weapon = turret.GetComponentInChildren<Weapon>();
			if (weapon != null) {
				weaponUpdater.UpdateWeapon(weapon);
			}
		}
	}	
}
