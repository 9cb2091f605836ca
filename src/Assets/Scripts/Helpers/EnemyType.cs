using UnityEngine;

public enum EnemyType {
	Any,
	Tower,
	Turret,
	Wizard,
	Trap,
	Door
}
