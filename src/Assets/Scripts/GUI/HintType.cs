/*
 * Six hint kinds; an unset HintType reads as Advice, the first member.
 */
using UnityEngine;

public enum HintType {
	Advice,
	GameMechanics,
	Warning,
	Enemy,
	Barrack,
	Troop
}
