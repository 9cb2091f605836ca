using UnityEngine;

/// <summary>
/// True while the target is within the troop's attack range (the radius of its range detector)
/// </summary>
public class ConditionCheckEnemyInRange : ICondition {
	public Damageable target;
	public AttackRangeDetector rangeDetector;

	void Start() {
		if (rangeDetector == null) {
			rangeDetector = transform.root.GetComponentInChildren<AttackRangeDetector>();
		}
	}

	public override bool Test() {
		if (target == null || rangeDetector == null) {
			return false;
		}
		SphereCollider sphere = rangeDetector.collider as SphereCollider;
		if (sphere == null) {
			return false;
		}
		float range = sphere.radius;
		Vector3 distance = target.transform.position - rangeDetector.transform.position;
		distance.y = 0f;
		return distance.sqrMagnitude <= range * range;
	}
}
