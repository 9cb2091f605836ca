using UnityEngine;

// None is the default of Damage.subType: a damage that is neither fire nor explosive.
public enum DamageSubType {
	None,
	Fire,
	Explosive
}
