/*
 * Holds when a troop of typeTroop can be queued at the barrack open in the barrack menu. The
 * player must be able to afford it, and a construction slot must be empty.
 */
using UnityEngine;

public class ConditionAddTroop : ICondition
{
	public TypeTroop typeTroop;
	protected UIBarrackMenu barrackMenu;

	void OnEnable()
	{
		GameObject go = GameObject.FindGameObjectWithTag("BarrackMenu");

		if(go != null)
		{
			barrackMenu = go.GetComponent<UIBarrackMenu>();
		}
	}

	public override bool Test()
	{
		// With no menu or no barrack selected, nothing can be queued.
		if(barrackMenu == null || barrackMenu.barrack == null)
		{
			return false;
		}
		TroopManager troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();

		if(troopManager == null)
		{
			return false;
		}

		SummaryTroop summary = troopManager.GetTroopDataSummary( typeTroop );
		// The cost is only checked when the summary matches the requested type.
		if(typeTroop == summary.typeTroop)
		{
			if(ResourceManager.GetResourceManager().gold < summary.cost)
			{
				return false;
			}
		}

		for(int i = 0; i < barrackMenu.barrack.troopsInConstruct.Count; i++)
		{
			// A slot of type None counts as free.
			if(barrackMenu.barrack.troopsInConstruct[i].typeTroop == TypeTroop.None)
			{
				return true;
			}
		}
		return false;
	}

	public void LoadTroop (Troop troop){
		if(troop==null)
		{
			return;
		}
		typeTroop= troop.typeTroop;
	}
}
