/*
 * Drives a wizard's three attacks. Update turns the wizard toward the first target in beam range.
 * CastSpell replays the spell particles and hits the first target in spell range. ThrowRay picks a
 * target and fires the beam, whose callback OnRayHit applies beam damage and places hit particles.
 * CastRandomComet hands the comet weapon the first live troop.
 */
#region Using Directives

using System.Linq;

using UnityEngine;

#endregion

public class Wizard : MonoBehaviour
{

	#region - Public fields -

	public LookAtPosition lookAtPosition;

	public Weapon weaponSpell;
	public Weapon weaponMagicBeam;
	public Weapon cometWeapon;

	public TargetSelector beamTargetSelector;

	public MagicBeam magicBeam;

	public AreaRangeDetector spellRangeDetector;
	public AreaRangeDetector beamRangeDetector;

	public ParticleSystem[] spellParticleSystems;
	public ParticleSystem beamParticles;

	public GameObject magicSource;

	#endregion

	#region - Other protected -

	protected Damageable rayTarget;

	#endregion

	#region - Inherted methods from monobehavior -

	void Awake()
	{
		// Subscribed here and removed in OnDestroy, so the beam stops calling a destroyed wizard.
		if (magicBeam != null)
		{
			magicBeam.listeners += OnRayHit;
		}
	}

	private void Update()
	{
		//Turn to face the first target
		if (beamRangeDetector.targets.Count > 0)
		{
			Vector3 position = beamRangeDetector.targets[0].transform.position;
			// Flattening y keeps the look target at the wizard's own height.
			position.y = transform.position.y;
			lookAtPosition.target = position;
		}
	}

	void OnDestroy()
	{
		if (magicBeam != null)
		{
			magicBeam.listeners -= OnRayHit;
		}
	}

	#endregion

	#region - Implementation -

	private void OnDamageReceived(Damageable damageable)
	{
	}

	public void CastSpell()
	{
		for (int index = 0; index < spellParticleSystems.Length; index++)
		{
			// Stopping first restarts systems that are still playing.
			spellParticleSystems[index].Stop();
			spellParticleSystems[index].Play();
		}

		if (spellRangeDetector.targets.Count > 0)
		{
			weaponSpell.Attack(spellRangeDetector.targets[0]);
		}
	}

	public void ThrowRay()
	{
		if (beamTargetSelector != null)
		{
			rayTarget = beamTargetSelector.SelectBestTarget(beamRangeDetector.targets);

			// rayTarget is kept for OnRayHit, which skips it if it has died before the callback.
			if (rayTarget == null) return;

			if (magicBeam != null && magicSource != null)
			{
				magicBeam.FireBeam(magicSource.transform, rayTarget.transform);
			}
		}
	}

	private void OnRayHit()
	{
		if (rayTarget != null && ! rayTarget.isDead)
		{
			weaponMagicBeam.Attack(rayTarget);

			beamParticles.transform.position = rayTarget.transform.position;
			beamParticles.transform.up = magicSource.transform.position - rayTarget.transform.position;
			beamParticles.Play();
		}
	}

	private void CastRandomComet()
	{	
		if (TroopManager.Instance.troopsAlive.Count > 0 )
		cometWeapon.Attack(TroopManager.Instance.troopsAlive[0].damageable);
	}

    #endregion

}
