/*
 * Three barrack kinds; Ground, the first member, is an unset field's value.
 */
using UnityEngine;

public enum TypeBarrack {
	Ground,
	Pit,
	Crypt
}
