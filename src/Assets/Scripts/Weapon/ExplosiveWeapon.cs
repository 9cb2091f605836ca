/*
 * Attacks by playing a random weapon sound, spawning an explosion effect here and handing the
 * damage to another weapon, whose damage list this class exposes as its own.
 */
using UnityEngine;

public class ExplosiveWeapon : Weapon {
	
	public Weapon weaponToDealDamage;
	
	public FireBall explosionPrefab;
	
	public Damage[] damages
	{
		get {
			return weaponToDealDamage.damages;
		}
		
		set {
			weaponToDealDamage.damages = value;
		}
	}
	
	
	public override bool Attack (Damageable target)
	{
		if (target == null) {
			return false;
		}
		
		if (audioWeapon.Length > 0) {
			int index = Random.Range(0, audioWeapon.Length);
			audioManager.PlayFXAtPoint(audioWeapon[index], transform.position, 1f);
		}
		
		GameObject explosion = Instantiate(explosionPrefab.gameObject, transform.position, transform.localRotation) as GameObject;
		FireBall fireBall = explosion.GetComponent<FireBall>();
		
		if (fireBall != null) {
			// Send the ignore target for any area weapon in the explosion here
			AreaWeapon areaWeapon = weaponToDealDamage as AreaWeapon;
			if (areaWeapon != null) {
				fireBall.areaWeapon.rangeDetector.ignoreTarget = areaWeapon.rangeDetector.ignoreTarget;
			}
			fireBall.Play();
		}
		
		// Without a delegate weapon, the attack still reports success.
		if (weaponToDealDamage != null) {
			return weaponToDealDamage.Attack(target);	
		}
		
		return true;
	}
}
