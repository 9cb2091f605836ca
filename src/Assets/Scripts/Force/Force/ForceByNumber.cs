/*
 * Gives a weapon a bonus Damage component whose amount grows with how many enabled instances share
 * the same troop type. A static per-type counter array and a static list of registered instances
 * are shared by all instances. Enabling the component or changing its type runs Reset, which
 * appends the bonus Damage to the weapon once, counts this instance and asks every other
 * registered instance to recompute. Disabling uncounts it and triggers the same refresh, and
 * destruction strips the bonus Damage out of the weapon's array.
 */
using UnityEngine;

using System.Collections.Generic;



[RequireComponent(typeof(Weapon))]
public class ForceByNumber : MonoBehaviour {
	/// <summary>
	/// One slot per TypeTroop value cast to int, so with 11 entries the enum values must stay
	/// within 0 to 10.
	/// </summary>
	static private int[] amountOfTroopsByType = new int[11];
	static private List<ForceByNumber> forceByNumberScripts = new List<ForceByNumber>();
	
	public TypeTroop mTroopType;
	public float damageIncreasePerUnit;
	
	protected Damage damageAdded;
	
	protected Weapon weapon;
	
	/// <summary>
	/// True once this instance has been counted in amountOfTroopsByType, so RecalculateDamage adds
	/// it only once.
	/// </summary>
	protected bool added;
	
	public TypeTroop troopType {
		get {
			return mTroopType;
		}
		set {
			if (value != mTroopType) {
				// Uncounts this instance under the old type before the field changes; Reset then
				// counts it under the new type.
				amountOfTroopsByType[(int)troopType]--;
				added = false;
			}
			mTroopType = value;
			Reset();
		}
	}
	
	void OnEnable() {
		Reset();
	}
	
	void OnDisable() {
		amountOfTroopsByType[(int)troopType]--;
		added = false;
		forceByNumberScripts.Remove(this);
		RequestDamageUpdate();
	}
	
	void OnDestroy() {
		if (forceByNumberScripts.Contains(this)) {
			forceByNumberScripts.Remove(this);
		}
		if (damageAdded == null) {
			return;
		}
		List<Damage> damages = new List<Damage>(weapon.damages.Length - 1);
		for (int i = 0; i < weapon.damages.Length; i++) {
			if (weapon.damages[i] == damageAdded) {
				continue;
			}
			damages.Add(weapon.damages[i]);
		}
		weapon.damages = new Damage[damages.Count];
		damages.CopyTo(weapon.damages);
		
		Destroy(damageAdded);
	}
	
	
	public void Reset() {
		weapon = GetComponent<Weapon>();
		
		if (damageAdded == null) {
			damageAdded = gameObject.AddComponent<Damage>();
			
			Damage[] damages = new Damage[weapon.damages.Length + 1];
			weapon.damages.CopyTo(damages, 0);
			damages[weapon.damages.Length] = damageAdded;
			weapon.damages = damages;
		}
		
		RecalculateDamage();
		
		if (!forceByNumberScripts.Contains(this)) {
			forceByNumberScripts.Add(this);
		}
		
		RequestDamageUpdate();
	}
	
	void RecalculateDamage() {
		int amount = amountOfTroopsByType[(int)troopType];
		if (!added) {
			amount++;
			added = true;
		}

		amountOfTroopsByType[(int)troopType] = amount;
		// The first unit of a type gets no bonus: with three counted units and
		// damageIncreasePerUnit 2, each bonus is (3 - 1) * 2 = 4.
		damageAdded.amount = (amount - 1) * damageIncreasePerUnit;
	}
	
	void RequestDamageUpdate() {
		for (int i = 0; i < forceByNumberScripts.Count; i++) {
			// Skips itself because Reset has already recalculated this instance.
			if (forceByNumberScripts[i] != this) {
				forceByNumberScripts[i].RecalculateDamage();
			}
		}
	}
}
