/*
 * Action that enables its stored upgrade, set in the field or by SetUpgradeInfo, through
 * UpgradesManager.
 */
using UnityEngine;

public class ActionEnableUpgrade : IAction 
{
	public TroopUpgradeInfo upgrade;
	
	public void SetUpgradeInfo(TroopUpgradeInfo upgrade_)
	{
		upgrade = upgrade_;	
	}
	
	public override void Act(GameObject agent)
	{
		UpgradesManager.instance.EnableUpgrade(upgrade);
	}
}
