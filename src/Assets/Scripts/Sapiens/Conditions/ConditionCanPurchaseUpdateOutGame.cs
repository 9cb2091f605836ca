/*
 * Holds when an assigned upgrade's cost fits within the upgrade points left. With no upgrade set,
 * it never holds.
 */
using UnityEngine;

public class ConditionCanPurchaseUpdateOutGame : ICondition
{
	public TroopUpgradeInfo upgrade;

	public void SetUpgradeInfo(TroopUpgradeInfo upgrade_)
	{
		upgrade = upgrade_;
	}

	public override bool Test ()
	{
		if(upgrade == null)
		{
			return false;
		}
		
		return upgrade.cost <= UpgradesManager.instance.leftPoints;
	}
}
