/*
 * Holds an enemy's type, group and Damageable, and takes the Damageable from this GameObject if
 * none is set.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public Damageable damageable;
	public EnemyType type;
	public AttackingGroup attackingGroup;
	
	// Use this for initialization
	void Start () {
		if (damageable == null) {
			damageable = GetComponent<Damageable>();
		}
	}
}
