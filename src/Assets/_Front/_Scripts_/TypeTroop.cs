using UnityEngine;

// The kinds of troop; None is the empty barrack slot. Values stay within 0..10 (ForceByNumber counts troops by (int)type).
public enum TypeTroop {
	None = 0,
	Warrior = 1,
	Archer = 2,
	Thief = 4,
	Spectre = 5
}
