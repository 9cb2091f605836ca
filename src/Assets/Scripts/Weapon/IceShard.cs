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
	
	protected void OnProjectileHit(GameObject gameObject, RaycastHit hitPoint, bool isValid) {
		if (explosionParticleSystem == null || gameObject == null) {
			return;
		}
		
		if (projectile.hitsBeforeDestroying > 1) {
			return;
		}
		
		explosionParticleSystem.transform.parent = null;
		explosionParticleSystem.transform.position =  hitPoint.point;
		explosionParticleSystem.transform.LookAt(hitPoint.point + hitPoint.normal);
		explosionParticleSystem.transform.position -= explosionParticleSystem.transform.forward * inset;
		
		explosionParticleSystem.Stop();
		explosionParticleSystem.Play();
		
		GameObject.Destroy(explosionParticleSystem.gameObject, explosionParticleSystem.startLifetime);
	}
}
