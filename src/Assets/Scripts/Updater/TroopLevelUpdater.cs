/*
 * Applies the troop updater stored at a level index to a troop. Indexes outside the array and
 * empty slots are ignored.
 */
using UnityEngine;

public class TroopLevelUpdater : MonoBehaviour {
	
	public TroopUpdater[] updaters;
	
	public TypeTroop typeTroop;
	
	public int actualLevel;
	
	public int maxLevel;
	
	void Start() {
		maxLevel = updaters.Length;
	}	

	public void UpdateLevel(int level, Troop troop) {
		if (level >= updaters.Length || level < 0) {
			return;
		}
		TroopUpdater updater = updaters[level];
		if (updater == null) {
			return;
		}
		
		updater.UpdateTroop(troop);
	}
}
