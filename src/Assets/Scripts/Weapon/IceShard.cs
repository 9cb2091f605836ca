/*
 * On the projectile's last hit, detaches the explosion particles and sets them at the hit point
 * facing along the surface normal, moved inset back. It then plays them and destroys them after
 * their start lifetime.
 */
using UnityEngine;

[RequireComponent(typeof(ParabolicProjectile))]
public class IceShard : MonoBehaviour {
	
	public ParticleSystem explosionParticleSystem;
	
	protected ParabolicProjectile projectile;
	
	public float inset = 0.2f;
	
	
	private void Start() {
		projectile = GetComponent<ParabolicProjectile>();
		projectile.hitListeners += OnProjectileHit;
	}
	
	protected void OnProjectileHit(GameObject hitObject, RaycastHit hit, bool isValid) {
		if (explosionParticleSystem == null || hitObject == null) {
			return;
		}
		
		// Hits before the final one are skipped, so the burst plays once.
		if (projectile.hitsBeforeDestroying > 1) {
			return;
		}
		
		// Unparenting keeps the effect alive when the shard is destroyed.
		explosionParticleSystem.transform.parent = null;
		explosionParticleSystem.transform.position =  hit.point;
		explosionParticleSystem.transform.LookAt(hit.point + hit.normal);
		explosionParticleSystem.transform.position -= explosionParticleSystem.transform.forward * inset;
		
		explosionParticleSystem.Stop();
		explosionParticleSystem.Play();
		
		GameObject.Destroy(explosionParticleSystem.gameObject, explosionParticleSystem.startLifetime);
	}
}
