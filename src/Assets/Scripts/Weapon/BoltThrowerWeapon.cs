/*
 * Ranged parabolic weapon whose soldier turns and shoots. Each attack aims a look-at helper at the
 * target at weapon height and plays an idle or turning clip. Firing spawns a projectile, pulls the
 * bolt back, enables its spring and plays the shoot clip. An idle flag blocks other soldier clips
 * until the shoot clip's length has passed. On death the die clip plays and this component removes
 * itself.
 */
using UnityEngine;
using System.Collections;

public class BoltThrowerWeapon : RangedParabolicWeapon
{
	public LookAtPosition lookAtPosition;
	
	public GameObject boltObject;
	
	public SpringPosition boltSpring;
	
	public Animation soldierAnimation;
	
	public AnimationClip shootClip;
	
	public AnimationClip rotateClip;
	
	public AnimationClip standByClip;
	
	public AnimationClip dieClip;
	
	public Damageable damageable;
	
	protected bool isIdle = true;
	
	void Start () {
		range = range;
		if (damageable != null && soldierAnimation != null && dieClip != null) {
			damageable.listeners += OnEntityDead;
		}
	}
	
	void OnDestroy()
	{
		if (damageable != null) {
			damageable.listeners -= OnEntityDead;
		}
	}
	
	public override bool Attack(Damageable target)
	{
		if (target != null) {
			Vector3 position = target.transform.position;
			position.y = transform.position.y;
			
			// If the helper already faces this spot, the stand-by clip plays, otherwise the rotate
			// clip. The tiny squared-distance threshold absorbs float error.
			if (Vector3.SqrMagnitude(lookAtPosition.target - position) < 0.0001f)
			{
				if (isIdle && soldierAnimation != null && standByClip != null) {
					soldierAnimation.Play(standByClip.name);
				}
			}
			else
			{
				if (isIdle && soldierAnimation != null && rotateClip != null) {
					soldierAnimation.Play(rotateClip.name);
				}
			}
			
			lookAtPosition.target = position;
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
			
			// A shot the velocity solver can't reach is discarded before any listener is attached.
			if (!canTarget) {
				Destroy(projectileObject);
				return;
			}
			
			newProjectile.hitListeners += OnProjectileHit;
			newProjectile.weaponCollider = weaponCollider;
			newProjectile.target = target.transform;
			if (target.collider != null) {
				// Aims at 90% of the collider's height; a height of 2 gives an offset of 1.8 up.
				newProjectile.targetOffset = Vector3.up * target.collider.bounds.size.y * 0.9f;
			}
			Vector3 forward = transform.position + newProjectile.velocity;
			lookAtPosition.target = forward;
			// Pulls the bolt half a unit back along its forward axis before the spring is enabled.
			boltObject.transform.position -= boltObject.transform.forward * .5f;
			boltSpring.enabled = true;
			if (isIdle && soldierAnimation != null && shootClip != null) {
				isIdle = false;
				soldierAnimation.Play(shootClip.name);
				StartCoroutine("WaitForAnimation", soldierAnimation);
			}
		}
	}
	
	IEnumerator WaitForAnimation (Animation animation) {
		if (animation == null) {
			yield return null;
		}
		
		// The idle flag returns only after the shoot clip's full length.
		yield return new WaitForSeconds(shootClip.length);
		isIdle = true;
		
		if (enabled && soldierAnimation != null && standByClip != null) {
			soldierAnimation.Play(standByClip.name);
		}
	}
	
	protected void OnEntityDead(Damageable entity) {
		soldierAnimation.Play(dieClip.name);
		Destroy(this);
	}
}
