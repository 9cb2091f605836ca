/*
 * Ranged parabolic weapon for a multi-arrow turret. While it has a target, a look-at helper turns
 * toward the target at weapon height, and a secondary gear counter-rotates by the base gear's
 * heading. Without a target the helper is disabled. Firing spawns a projectile aimed by the
 * inherited velocity solver, then pulls the arrows back and enables their spring.
 */
using UnityEngine;

public class MultiarrowWeapon : RangedParabolicWeapon
{
	public LookAtPosition lookAtPosition;
	
	public GameObject baseGear;
	
	public GameObject secondaryGear;
	
	public GameObject arrowsParent;
	
	public SpringPosition arrowsSpring;
	
	public Transform[] projectileStartPositions = new Transform[0];
	
	protected Quaternion initialRotation;
	
	void Start () {
		initialRotation = secondaryGear.transform.localRotation;
		// The helper stays off until Attack sees a target.
		lookAtPosition.enabled = false;
	}
	
	public override bool Attack (Damageable target)
	{
		if (target != null) {
			Vector3 position = target.transform.position;
			position.y = transform.position.y;
			lookAtPosition.target = position;
			lookAtPosition.enabled = true;
			Vector3 angle = baseGear.transform.rotation.eulerAngles;
			// For example, base yaw 30 turns the gear by -30 about its local X axis, on top of its
			// start rotation.
			Quaternion newRotation = Quaternion.Euler(new Vector3(angle.y, 0f, 0f) * -1f);
			secondaryGear.transform.localRotation = (initialRotation * newRotation);
		} else {
			lookAtPosition.enabled = false;
		}
		
		return base.Attack (target);
	}
	
	protected override void AttackInternal (Damageable target)
	{
		GameObject projectileObject = Instantiate(projectilePrefab, firingPosition.position, Quaternion.identity) as GameObject;
		ParabolicProjectile newProjectile = projectileObject.GetComponent<ParabolicProjectile>();
		
		if (newProjectile != null) {
			bool canTarget;
			newProjectile.velocity = CalculateVelocity(target, out canTarget);
			
			// An unreachable shot is destroyed before listeners are attached.
			if (!canTarget) {
				Destroy(projectileObject);
				return;
			}
			
			newProjectile.hitListeners += OnProjectileHit;
			newProjectile.weaponCollider = weaponCollider;
			newProjectile.target = target.transform;
			if (target.collider != null) {
				// The offset is 90% of the collider's height; a height of 2 gives 1.8 up.
				newProjectile.targetOffset = Vector3.up * target.collider.bounds.size.y * 0.9f;
			}
			Vector3 forward = transform.position + newProjectile.velocity;
			// The helper now points along the launch velocity, not at the target.
			lookAtPosition.target = forward;
			arrowsParent.transform.position -= arrowsParent.transform.forward * .5f;
			arrowsSpring.enabled = true;
		}
	}
}
