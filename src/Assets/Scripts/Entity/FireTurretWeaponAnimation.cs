/*
 * Shrinks or grows the flame particles' start size and speed by a set factor while the area weapon
 * has no targets, and restores the recorded values once targets exist.
 */
using UnityEngine;

public class FireTurretWeaponAnimation : MonoBehaviour {
	
	public ParticleSystem[] particleSystems;
	
	public AreaWeapon weapon;
	
	public float modifier;
	
	protected ParticleSpecs[] initialParticleSpecs = new ParticleSpecs[0];
	
	void Start () {
		// Records each system's starting values once, so scaling never compounds.
		initialParticleSpecs = new ParticleSpecs[particleSystems.Length];
		int i = 0;
		foreach (ParticleSystem system in particleSystems) {
			initialParticleSpecs[i].initialSpeed = system.startSpeed;
			initialParticleSpecs[i].initialSize = system.startSize;
			i++;
		}
	}
	
	void Update ()
	{
		float modifier = 1f;
		if (weapon.rangeDetector.targets.Count == 0) {
			// For example, factor 0.3 on a start size of 2 gives 0.6.
			modifier = this.modifier;	
		}
		
		for (int i = 0; i < initialParticleSpecs.Length; i++) {
			particleSystems[i].startSize = initialParticleSpecs[i].initialSize * modifier;
			particleSystems[i].startSpeed = initialParticleSpecs[i].initialSpeed * modifier;
		}
	}
	
	public struct ParticleSpecs {
		public float initialSpeed;
		public float initialSize;
	}
}
