/*
 * Spins the rigidbody about its up axis when its Damageable takes more than lowerThreshold damage,
 * with torque proportional to the damage, which is capped at upperThreshold.
 */
using UnityEngine;

[RequireComponent(typeof(Damageable))]
public class SpinOnHit : MonoBehaviour {
	protected Damageable damageable;
	public float spinAmountPerUnit = 35;
	public float lowerThreshold = 5;
	public float upperThreshold = 40;
	// Use this for initialization
	void Start () {
		damageable = GetComponentInChildren<Damageable>();
		damageable.listenersDamage +=  OnEntityDamaged;
	}
	
	void OnDestroy() {
		damageable.listenersDamage -= OnEntityDamaged;
	}
	
	void OnEntityDamaged(Damageable damageable_, float amount) {
		if (amount <= lowerThreshold) {
			return;
		}
		// For example, 60 damage is capped to 40, and times 35 gives a torque of 1400.
		float effectiveAmount = Mathf.Min(amount,upperThreshold);
		effectiveAmount *=spinAmountPerUnit;
		gameObject.rigidbody.AddTorque(transform.up*effectiveAmount);
	}
}
