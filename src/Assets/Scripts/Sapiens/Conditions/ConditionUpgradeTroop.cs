/*
 * Holds when updater has a further level and that level's gold cost fits within current gold.
 */
using UnityEngine;

public class ConditionUpgradeTroop : ICondition 
{
	public TroopManager troopManager;
	public ResourceManager resourceManager;
	public TroopLevelUpdater updater;

	void Start ()
	{
		troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();
		resourceManager = ResourceManager.GetResourceManager();
	}
	
	public override bool Test()
	{
		// The range check comes first, so updaters is only indexed while actualLevel is below
		// maxLevel.
		if(updater.actualLevel >= updater.maxLevel || updater.updaters[updater.actualLevel].cost.cost > resourceManager.gold)
        {
			return false;
		}
		return true;
	}
}
