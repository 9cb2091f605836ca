/*
 * Throws comets at up to numberOfCometTargets distinct live troops per volley. The first Attack of
 * a volley copies the live troop list. Each throw picks and removes a random troop from that list
 * and spawns a comet aimed at its position. The comet is given a copy of this weapon's damages.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

#endregion

public class WizardCometWeapon : Weapon
{

	#region - Protected fields -

	public GameObject cometPrefab;
    protected int cometsThrown;

    public int numberOfCometTargets = 3;


    protected List<Troop> troopsAvailable = new List<Troop>();

    #endregion

    #region - Implementation of Weapon -

    protected override void AttackInternal(Damageable target)
    {
        if (cometsThrown == 0) ResetComets();

        // Setting mIsReady back skips the cooldown between comets of a volley. With 3 targets,
        // calls one to three throw, and the fourth resets the counter without throwing, leaving
        // the cooldown running.
        if (cometsThrown < numberOfCometTargets)
        {
            if (troopsAvailable.Count > 0)
            {
                mIsReady = true;
            }
            cometsThrown++;
        }
        else
        {
            cometsThrown = 0;
            return;
        }

        if (troopsAvailable.Count == 0)
        {
            cometsThrown = 0;
            return;
        }
        
        Troop troopTarget = troopsAvailable[UnityEngine.Random.Range(0, troopsAvailable.Count)];
        troopsAvailable.Remove(troopTarget);

		GameObject comet = GameObjectUtils.Instantiate(cometPrefab, true, null);

        FireBallSpell fireBallSpell = comet.GetComponentInChildren<FireBallSpell>();
        fireBallSpell.ThrowTo(troopTarget.transform.position);

		Weapon weapon = comet.GetComponentInChildren<Weapon>();
		if (weapon != null)
		{
			weapon.damages = new Damage[damages.Length];
			Array.Copy(damages, weapon.damages, damages.Length);
		}
    }

    private void ResetComets()
    {
        TroopManager troopManager = TroopManager.Instance;
        // With no targets allowed or no live troops, the list and counter are left as they were.
        if (numberOfCometTargets <= 0 || troopManager.troopsAlive.Count <= 0)
        {
            return;
        }
        troopsAvailable = new List<Troop>(troopManager.troopsAlive);
        cometsThrown = 0;
    }
	#endregion
}
