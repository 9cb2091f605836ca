/*
 * Attacks by spawning a copy of a prefab at this position, with no use of the target, then resets
 * the cooldown.
 */
using UnityEngine;

public class InstantiateWeapon : Weapon
{	
	public GameObject objectPrefab;
	
	public override bool Attack (Damageable target)
	{
		// Readiness is the only check here; the target may be null.
		if (!isReady) {
			return false;
		}
		
		if (audioWeapon.Length > 0) {
			int index = Random.Range(0, audioWeapon.Length);
			audioManager.PlayFXAtPoint(audioWeapon[index], transform.position);
		}
		
		InstantiateObject();
		
		timeSinceLastAttack = 0f;
		isReady = false;
		
		return true;
	}
	
	protected virtual void InstantiateObject() {
		GameObject newEffect = GameObjectUtils.Instantiate(objectPrefab, true, null);
		newEffect.transform.position = transform.position;
		newEffect.SetActive(true);
	}
}
