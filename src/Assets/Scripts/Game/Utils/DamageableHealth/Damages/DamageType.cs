/*
 * Five damage kinds; an unset DamageType field reads as Normal, the first member.
 */
using UnityEngine;

public enum DamageType {
	Normal,
	Demolition,
	Elemental,
	Magic,
	Everything
}
