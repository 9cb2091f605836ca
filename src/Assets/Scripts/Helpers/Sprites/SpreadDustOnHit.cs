/*
 * Plays a dust burst sized by the damage when its Damageable takes more than lowerThreshold, and
 * plays the final particles on death if they are set.
 */
using UnityEngine;

public class SpreadDustOnHit : MonoBehaviour {
	
	public Damageable damageable;
	public ParticleSystem dustParticles;
	public ParticleSystem finalParticles;
	public float particleSizeRange =2;
	public float lowerThreshold = 5;
	public float upperThreshold = 40;

	// Use this for initialization
	void Start () {
		if (damageable == null) {
			damageable = GetComponentInChildren<Damageable>();
		}
		if (damageable != null) {
			damageable.listenersDamage +=  OnEntityDamaged;
			if (finalParticles != null) {
				damageable.listeners += OnEntityDead;
			}
		}
	}
	void OnDestroy() {
		if (damageable != null) {
			damageable.listenersDamage -=  OnEntityDamaged;
			// Removing a handler that was never added leaves the delegate unchanged.
			damageable.listeners -= OnEntityDead;
		}
	}
	
	void OnEntityDamaged(Damageable damageable_, float amount) {
		if (amount <= lowerThreshold) {
			return;
		}
		float effectiveAmount = Mathf.Min(amount,upperThreshold);
		// Scales the capped damage by particleSizeRange/(upperThreshold-lowerThreshold): with the
		// defaults, 20 damage gives 2*20/35 ≈ 1.14, and anything from 40 up gives ≈ 2.29.
		effectiveAmount =particleSizeRange*effectiveAmount/(upperThreshold-lowerThreshold);
		dustParticles.startSize = effectiveAmount ;
		dustParticles.Play ();
	}
	
	void OnEntityDead(Damageable damageable_) {
		finalParticles.Play();
	}
}
