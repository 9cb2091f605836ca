/*
 * Swaps an attacker's weapon; when no attacker is set, one is found in the root hierarchy at
 * Start.
 */
using UnityEngine;

public class ActionChangeWeapon : IAction {
	public Weapon newWeapon;
	public Attacker attacker;

	void Start () {
		if(attacker == null)
			attacker = transform.root.GetComponentInChildren<Attacker>();
		}

	public override void Act(GameObject agent){
		if(attacker != null)
			attacker.weapon = newWeapon;
	}
}
