/*
 * Applies the turret updater at a level index to the sibling turret found in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Turret))]
public class TurretLevelUpdater : MonoBehaviour {
	
	protected Turret turret;
	
	public TurretUpdater[] updaters;
	
	void Start() {
		turret = GetComponent<Turret>();
	}
	
	void Update() {
		
	}	

	public void UpdateLevel(int level) {
		// Levels at or past the array length are ignored, as are empty slots.
		if (level >= updaters.Length) {
			return;
		}
		TurretUpdater updater = updaters[level];
		if (updater == null) {
			return;
		}
		
		updater.UpdateTurret(turret);
	}
}
