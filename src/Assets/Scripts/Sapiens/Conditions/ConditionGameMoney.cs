/*
 * Holds when the EntityCost on this same GameObject fits within current gold. The cost is read
 * fresh on every test.
 */
using UnityEngine;

public class ConditionGameMoney : ICondition 
{
	protected ResourceManager resourceManager;
	
	void Start ()
	{
		resourceManager = ResourceManager.GetResourceManager();
	}
	
	public override bool Test()
	{
		EntityCost cost = this.gameObject.GetComponent<EntityCost>();
		if(cost.cost <= resourceManager.gold)
		{
			return true;
		}
		return false;
	}
}
