/*
 * Army sides; an unset ArmyType field reads as None, the first member.
 */
using UnityEngine;

public enum ArmyType {
	None,
	Wizard,
	BadBoys
}
