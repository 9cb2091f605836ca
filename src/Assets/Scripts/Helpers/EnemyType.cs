/*
 * Enemy kinds: Any is the only member and so every default.
 */
using UnityEngine;

public enum EnemyType {
	Any
}
