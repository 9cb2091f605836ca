using UnityEngine;

/// <summary>
/// True when the damageable is dead or gone
/// </summary>
public class ConditionToDead : ICondition {
	public Damageable damageable;

	public override bool Test() {
		return damageable == null || damageable.isDead;
	}
}
