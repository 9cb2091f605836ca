/*
 * Raises both the maximum and current health by a fixed amount.
 */
using UnityEngine;

public class HealthUpdater : MonoBehaviour {
	
	public float amount = 5f;
	
	public virtual void UpdateHealth(Damageable damageable) {
		if (damageable == null) {
			return;
		}
		damageable.initialHealth += amount;
		damageable.health += amount;
	}	
}
