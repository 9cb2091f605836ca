/*
 * Action holding a TroopInfo reference, whose Act has no effect.
 */
using UnityEngine;

public class ActionUpdateWeaponOutGame : IAction 
{
	public TroopInfo troopInfo;
	
	public override void Act(GameObject agent)
	{
	}
}
