/*
 * Ranged weapon that fires a prefab projectile on a ballistic arc. AttackInternal spawns the
 * projectile at firingPosition and asks CalculateVelocity for a launch velocity. It drops the shot
 * when that velocity is reported invalid. Otherwise it wires the projectile's hit callback,
 * collider, target and army settings, and OnProjectileHit applies damages.
 */
#region Using Directives


using UnityEngine;

#endregion

public class RangedParabolicWeapon : RangedWeapon
{

	#region - Definitions -

	public delegate void OnProjectileHitOnTarget(Damageable damageable);

	#endregion

	#region - Publi fields -

	public GameObject projectilePrefab;

	public float velocity = 10f;

	public bool useHighAngle;

	public Collider weaponCollider;

	public Transform firingPosition;

	#endregion

	#region - Listeners -

	public OnProjectileHitOnTarget listenersProjectileHit;

	#endregion

	#region - Implementation of Weapon -

	protected override void AttackInternal(Damageable target)
	{
		GameObject projectileGO = (GameObject)GameObject.Instantiate(projectilePrefab, firingPosition.position, Quaternion.identity);
		ParabolicProjectile projectile = projectileGO.GetComponent<ParabolicProjectile>();

		if (projectile != null)
		{
			bool isValid;
			projectile.velocity = CalculateVelocity(target, out isValid);

			if ( !isValid )
			{
				Destroy ( projectileGO );
				return;
			}

			projectile.hitListeners += OnProjectileHit;
			projectile.weaponCollider = weaponCollider;
			// Assigning target also sets up the projectile's tracking baseline and steering.
			projectile.target = target.transform;
			projectile.armyType = armyType;
			projectile.allowFriendlyFire = allowFriendlyFire;
		}
	}

	#endregion

	#region - Private methods -

	/// <summary>
	/// Calculates the parabolic velocity towards the target.
	/// </summary>
	/// <param name="target">The target to calculate the velocity.</param>
	protected virtual Vector3 CalculateVelocity(Damageable target, out bool isValid)
	{
		Vector3 targetPosition = target.transform.position;

		// Estimates where the target will be after the flight time at this speed: 20 units away at
		// speed 10 is 2 s, so a target moving 3 per second is shifted 6 units.
		if (Mathf.Abs(velocity) >= float.Epsilon)
		{
            float distance = (targetPosition - firingPosition.position).magnitude;
			float time = distance / velocity;

			targetPosition += targetsEstimatedVelocity * time;
		}

		// Draws that estimate as a blue 2-unit vertical line for 2 seconds in the Scene view.
		Debug.DrawLine(targetPosition, targetPosition + (Vector3.up * 2f), Color.blue, 2f);

		return BallisticUtils.BallisticVelocity(
			firingPosition.position, 
			target.transform.position, 
			velocity, 
			out isValid, 
			useHighAngle);
	}

	protected virtual void OnProjectileHit(GameObject hitObject, RaycastHit hit, bool isValid)
	{
		Damageable damageable = hitObject.GetComponent<Damageable>();

		if (damageable == null) return;

		// A raycast-confirmed hit applies damage at the hit point and normal and notifies
		// listenersProjectileHit; otherwise damage is applied without a point and no listener is
		// called.
		if ( isValid )
		{
			damageable.ReceiveDamageWithHit(damages, hit.point, hit.normal);

			if (listenersProjectileHit != null)
			{
				listenersProjectileHit(damageable);
			}
		}
		else
		{
			damageable.ReceiveDamage(damages);
		}
	}

	#endregion
}
