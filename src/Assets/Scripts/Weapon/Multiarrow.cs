/*
 * Projectile that groups sub-arrows. Each one shares this projectile's hit listeners and has
 * gravity off. When the last arrow reports in, this projectile notifies its own listeners once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Multiarrow : ParabolicProjectile {
	
	public List<ParabolicProjectile> arrows = new List<ParabolicProjectile>(0);
	
	private void Start() {
		for (int i = 0; i < arrows.Count; i++) {
			arrows[i].projectileListeners += OnSubProjectileHit;
			// Only the listeners added before Start reach the arrows.
			arrows[i].hitListeners = hitListeners;
			arrows[i].useGravity = false;
		}
	}
	
	protected void OnSubProjectileHit(ParabolicProjectile projectile) {
		
		if (projectile == null || arrows.Count == 0f) {
			return;
		}
		
		arrows.Remove(projectile);
		
		if (arrows.Count == 0f && projectileListeners != null) {
			projectileListeners(this);
		}
	}
}
