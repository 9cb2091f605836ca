/*
 * A snapshot of a troop's stats for display or comparison: health, costs, sprite, copied damage
 * and defense lists, and a damage rate. Weighted damage multiplies each damage amount by a
 * per-type factor. The rate divides that weighted damage by the length of the weapon's clip
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummaryTroop {
    public TypeTroop typeTroop;
    public float health;
    protected float rateDamage;
    public float cost;
    public float sellCost;
    public float deathCost;
    /// <summary>
    /// Per-type weights for GetWeightedDamage; a type missing from this table counts at 1.
    /// </summary>
    protected static readonly Dictionary<DamageType, float> damageTypeProportion = new Dictionary<DamageType, float>() {
			{DamageType.Normal, 1}, {DamageType.Demolition, 4.5f}, {DamageType.Elemental, 3.75f}, {DamageType.Magic, 3f}, {DamageType.Everything, 1}
		};
    public string sprite;
    
    protected List<Damage> damages = new List<Damage>();
    protected List<DamageDefense> defenses = new List<DamageDefense>();

    public SummaryTroop() {

    }

    /// <summary>
    /// SetDamage must run before SetRateDamage, because the rate reads the damages list.
    /// </summary>
    public SummaryTroop (Troop troop) {
		typeTroop = troop.typeTroop;
        health = troop.damageable.initialHealth;
        SetDamage(troop.weapon);
        SetRateDamage(troop.weapon);
        SetDefenses(troop.damageable.damageDefenses);
        
        cost = troop.entityCost.cost;
        sellCost = troop.entityCost.sellPrice;
        sprite = troop.sprite;
        deathCost = troop.entityCost.deathCost;
	}

    public float GetTotalDamage() {
        float totalDamage = 0;
        for (int i = 0; i < damages.Count; i ++) {
            totalDamage += damages[i].amount;
        }
        return totalDamage;
    }

    /// <summary>
    /// Example: Normal 10 plus Magic 2 gives 10 * 1 + 2 * 3 = 16.
    /// </summary>
    public float GetWeightedDamage() {
        float totalDamage = 0;
        for (int i = 0; i < damages.Count; i++) {
            Damage damage = damages[i];
            if (damageTypeProportion.ContainsKey(damage.type)) {
                totalDamage += damage.amount * damageTypeProportion[damage.type];    
            } else {
                totalDamage += damage.amount;
            }
        }
        return totalDamage;
    }

    public float GetTotalDefense() {
        float totalDefense = 0;
        for (int i = 0; i < defenses.Count; i++) {
            // Percentages are simply added, so two 20 percent defenses report 40.
            totalDefense += defenses[i].defensePercentage;
        }
        return totalDefense;
    }

    public float GetRateDamage() {
		return rateDamage;
	}

    public void SetDamage(Weapon weapon) {
        // When the object has an ExplosiveWeapon, the passed Weapon must be that component for the
        // cast; the damage then comes from its inner weapon.
        if (weapon.GetComponent<ExplosiveWeapon>() != null) {
            // The list copies the array, but the Damage components themselves are shared, so later
            // changes to their amounts show up in the totals.
            damages = new List<Damage>(((ExplosiveWeapon) weapon).weaponToDealDamage.damages);
        } else {
            damages = new List<Damage>(weapon.damages);
        }
    }


    public void SetRateDamage(Weapon weapon) {
        if (weapon.clipAnimation != null) {
            // Example: weighted damage 16 with a 0.8 second clip gives 20 per second; without a
            // clip, the rate is the damage of one attack.
            rateDamage = GetWeightedDamage() / weapon.clipAnimation.length;
        } else {
            rateDamage = GetWeightedDamage();
        }
    }

    public void SetDefenses(DamageDefense[] _defenses) {
        defenses = new List<DamageDefense>(_defenses);
    }
}
