/*
 * Flies a projectile under gravity toward a target and reports what it touches. Update integrates
 * velocity, shifts the projectile by however far the target moved, adds any steering set up by the
 * target setter, and counts down a lifetime. Trigger contacts that pass the weapon and army
 * filters notify hitListeners with a raycast hit. After enough hits, on terrain or at timeout,
 * projectileListeners are told and the object may be destroyed.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ParabolicProjectile : SteeringAgent
{

	#region - Definitions -

	public delegate void OnObjectiveHit(GameObject hitObject, RaycastHit hit, bool isValid);

	public delegate void OnProjectileDestroyed(ParabolicProjectile projectile);

	#endregion

	#region - Public fields -

	public bool shouldHitOnEnemies;
	public bool allowFriendlyFire;

	/// <summary>
	/// Counted down only by contacts that pass the filters; at 1, the first such contact ends the
	/// projectile.
	/// </summary>
	public int hitsBeforeDestroying = 1;

	public bool shouldDestroyGameObject = true;
	public bool shouldDestroyGameObjectOnGround = true;

	public ArmyType armyType = ArmyType.Wizard;

	public float timeToDestroy = 2f;

	public LayerMask layerMask;

	public bool useGravity = true;

	public Vector3 targetOffset = Vector3.zero;

	#endregion

	#region - Damage to apply over objectives -

	public OnObjectiveHit hitListeners;

	public OnProjectileDestroyed projectileListeners;

	#endregion

	#region - Seek -

	public float seekFactor = 1f;

	public float maxPredictionTime = 1.5f; //Seconds

	#endregion;

	#region - Protected fields -

	public Transform mTarget;

	protected Vector3 targetlastPosition;

	public Collider weaponCollider;

	#endregion

	#region - Properties -

	public Transform target
	{
		get
		{ 
			return mTarget;
		}
		set
		{ 
			mTarget = value;
			// The value must not be null, since its position is read here as the baseline for
			// Update's tracking; set targetOffset before assigning.
			targetlastPosition = mTarget.position + targetOffset;

			if (seekFactor <= 0f) return;

			KinematicAgent kinematicAgent = target.GetComponent<KinematicAgent>();
			// Looks for a KinematicAgent on the target, then among its parent's children; without
			// one, no steering is configured here.
			if (kinematicAgent == null && target.parent != null)
			{
				kinematicAgent = target.parent.GetComponentInChildren<KinematicAgent>();
			}
			if (kinematicAgent == null) return;

			// SteeringPursue is added only when no steering component exists; an existing
			// SteeringSeek gets the transform instead.
			if (steeringAlgorithm == null)
				steeringAlgorithm = gameObject.AddComponent<SteeringPursue>();

			SteeringPursue steeringPursue = steeringAlgorithm as SteeringPursue;

			if (steeringPursue != null)
			{
				steeringPursue.agent = this;
				steeringPursue.maxPredictionTime = maxPredictionTime;

				steeringPursue.pursueTarget = target.GetComponent<KinematicAgent>();
				if (steeringPursue.pursueTarget == null && target.parent != null)
				{
					steeringPursue.pursueTarget = target.parent.GetComponentInChildren<KinematicAgent>();
				}
			}
			else
			{
				SteeringSeek steeringSeek = steeringAlgorithm as SteeringSeek;
				if (steeringSeek != null)
				{
					steeringSeek.target = target;
				}
			}
		}
	}

	#endregion

	#region - Implementation of MonoBehaviour -

	private void Update()
	{
		float deltaTime = Time.deltaTime;
		transform.position += velocity * deltaTime;

		if (target != null)
		{
			// Moves the projectile by the target's displacement since last frame, so a target
			// stepping 0.5 along x drags the shot 0.5 along x too.
			Vector3 deltaTargetPos = target.position + targetOffset - targetlastPosition;

			transform.position += deltaTargetPos;

			targetlastPosition = target.position + targetOffset;
		}
        
		Vector3 seekSteering = Vector3.zero;

		if (seekFactor > 0f && steeringAlgorithm != null)
		{
			seekSteering = steeringAlgorithm.getLinearSteering() * seekFactor;
		}
        
		float gravityFactor = useGravity ? 1f : 0f;
		velocity += (seekSteering + Physics.gravity * gravityFactor) * deltaTime;
		transform.LookAt(transform.position + velocity);

		timeToDestroy -= deltaTime;
		if (timeToDestroy <= 0f)
		{
			ProjectileWillBeDestroyed();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other == weaponCollider) return;

		// Terrain ends the projectile before any army check when shouldDestroyGameObjectOnGround
		// is set.
		if (shouldDestroyGameObjectOnGround && other is TerrainCollider)
		{
			ProjectileWillBeDestroyed();
			return;
		}

		Damageable enemyDamageable = other.GetComponent<Damageable>();
		if (!allowFriendlyFire && enemyDamageable != null && enemyDamageable.entityArmy == armyType)
		{
			return;
		}

		if (hitListeners != null)
		{
			Ray hitRay = new Ray(transform.position, velocity);
			RaycastHit hit;
			// Casts along the current velocity for a hit point and normal; isValid is true only
			// when that ray's first hit is the collider entered.
			Physics.Raycast(hitRay, out hit);

			hitListeners(other.gameObject, hit, hit.collider == other);
		}

		if (--hitsBeforeDestroying <= 0)
		{
			ProjectileWillBeDestroyed();
		}
	}

	#endregion

	#region - Implemenation -

	protected virtual void ProjectileWillBeDestroyed()
	{
		if (projectileListeners != null)
		{
			projectileListeners(this);
		}
		if (shouldDestroyGameObject)
		{
			Destroy(gameObject);
		}
	}

	#endregion

}
