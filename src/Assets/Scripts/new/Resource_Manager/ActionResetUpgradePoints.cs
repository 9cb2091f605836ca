/*
 * Action that resets all upgrades through the UpgradesManager singleton.
 */
using UnityEngine;

public class ActionResetUpgradePoints : IAction 
{
	public override void Act(GameObject agent)
	{
		UpgradesManager.instance.ResetUpgrades();
	}
}
