/*
 * Holds once the damageable of any troop alive at OnEnable calls its listeners, and stays true
 * after that.
 */
using UnityEngine;

public class ConditionTroopDeath : ICondition 
{
	public TroopManager troopManager;
	protected bool troopDeath;

	void OnEnable()
	{
		troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();
		for(int i = 0; i < troopManager.troopsAlive.Count; i++)
		{
			troopManager.troopsAlive[i].damageable.listeners += OnTroopDeath;
		}


	}

	void OnDisable()
	{
		if(troopManager == null) return;
		for(int i = 0; i < troopManager.troopsAlive.Count; i++)
		{
			troopManager.troopsAlive[i].damageable.listeners -= OnTroopDeath;
		}
	}
	
	public override bool Test()
	{
		return troopDeath;
	}

	public void OnTroopDeath(Damageable damageable)
	{
		troopDeath = true;
		
		damageable.listeners -= OnTroopDeath;
		// After the first report every subscription is removed, since the result can no longer
		// change.
		for(int i = 0; i < troopManager.troopsAlive.Count; i++)
		{
			troopManager.troopsAlive[i].damageable.listeners -= OnTroopDeath;
		}
	}
}
