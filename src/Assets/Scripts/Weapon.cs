/*
 * Base weapon with a cooldown. Attack plays a random sound, marks the weapon not ready and calls
 * AttackInternal. By default that deals damages to the target and tells listeners the amount
 * applied. Update counts time until rate seconds have passed, then marks the weapon ready.
 * OnEnable needs an object tagged AudioManager.
 */
#region Using Directives

using System;

using UnityEngine;

#endregion

public class Weapon : MonoBehaviour
{

	#region - Definitions -

	public delegate void EntityDamage(Damageable damageable, float amount);

	#endregion

	#region - Public fields -

	public Damage[] damages;

	public float rate;

	#endregion

	#region - Sound -

	public AudioClip[] audioWeapon;
	protected AudioManager audioManager;

	#endregion

	#region - Animation -

	public Animation animationWeapon;

	public AnimationClip clipAnimation;

	#endregion

	#region - Protected fields -

	protected float timeSinceLastAttack;

	protected bool mIsReady = true;

	#endregion

	#region - Listeners -

	public EntityDamage listeners;

	#endregion

	#region - Properties -

	public bool isReady
	{
		get
		{ 
			// A rate of 0 keeps the weapon from ever firing.
			return mIsReady && rate != 0f;
		}
		set
		{ 
			mIsReady = value;
		}
	}

	#endregion

	#region - Implementatiom of MonoBehaviour -

	void OnEnable()
	{
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}

	#endregion

	#region - Implementation -

	public virtual bool Attack(Damageable target)
	{
		// On cooldown it still returns true for a non-null target, so callers see false only for a
		// missing target.
		if (!isReady || target == null) return target != null;

		if (audioWeapon.Length > 0)
		{
			int i = UnityEngine.Random.Range(0, audioWeapon.Length);
			audioManager.PlayFXAtPoint(audioWeapon[i], transform.position, 1.0f);
		}

		timeSinceLastAttack = 0f;
		mIsReady = false;

		AttackInternal(target);

		return true;
	}

	private void Update()
	{
		if (!isReady)
		{
			timeSinceLastAttack += Time.deltaTime;
			// With rate 1.5 the weapon is ready again 1.5 s after firing.
			isReady = timeSinceLastAttack >= rate;
		}
	}

	protected virtual void AttackInternal(Damageable target)
	{
		DealDamage(target);
	}

	protected virtual void DealDamage(Damageable damageable)
	{
		if (damageable == null) return;

		float damageApplied = damageable.ReceiveDamage(damages);

		if (listeners != null)
		{
			listeners(damageable, damageApplied);
		}
	}

	public void PlayAnimationWeapon()
	{
		if (animationWeapon != null && clipAnimation != null)
		{
			animationWeapon.CrossFade(clipAnimation.name);
		}
	}

	#endregion

}
