/*
 * Weapon whose range stays in sync with its detector's sphere radius. It keeps a per-call estimate
 * of the target's velocity, which subclasses such as the parabolic weapon read when aiming.
 */
#region Using Directives

using System;

using UnityEngine;

#endregion

public class RangedWeapon : Weapon
{

	#region - Public fields -

	public AreaRangeDetector rangeDetector;

	public bool allowFriendlyFire;

	public ArmyType armyType = ArmyType.Wizard;

	#endregion

	#region - Protected fields -

	protected Vector3 targetsPreviousPosition = Vector3.zero;
	protected Vector3 targetsEstimatedVelocity;
	protected bool targetPreviousPositionIsValid;

	public float mRange = 10f;

	protected float mSqrRange = 100f;

	#endregion

	#region - Range Field -

	public float range
	{
		get 
		{ 
			return mRange; 
		}
		set 
		{ 
			mRange = value;
			mSqrRange = mRange * mRange;

			if (rangeDetector != null)
			{
				SphereCollider sphereCollider = rangeDetector.GetComponent<SphereCollider>();
				if (sphereCollider != null)
				{
					sphereCollider.radius = mRange;
				}
			}
		}
	}

	public float sqrRange
	{
		get
		{
			return mSqrRange;
		}
	}

	#endregion

	#region - Inherited methods -

	private void Start()
	{
		// Assigning range to itself runs the setter, so mSqrRange and the detector radius match
		// the mRange set in the Inspector.
		range = range;
	}

	public override bool Attack(Damageable target)
	{
		if ( target ==  null )
		{
			targetPreviousPositionIsValid = false;
			return false;
		}

		Vector3 currentTargetPosition = target.transform.position;

		// Velocity is the position change over this frame's deltaTime, so moving 0.5 in 0.1 s
		// gives 5 per second; the first call after a null target gives zero.
		if (targetPreviousPositionIsValid && Time.deltaTime >= float.Epsilon)
		{
			targetsEstimatedVelocity = (currentTargetPosition - targetsPreviousPosition) / Time.deltaTime;
		}
		else
		{
			targetsEstimatedVelocity = Vector3.zero;
		}

		targetPreviousPositionIsValid = true;
		targetsPreviousPosition = currentTargetPosition;

		return base.Attack(target);
	}

	#endregion

}
