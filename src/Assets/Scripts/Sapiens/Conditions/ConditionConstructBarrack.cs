/*
 * Holds when the barrack prefab's EntityCost fits within current gold. Start also writes that cost
 * into the optional tooltip label.
 */
using UnityEngine;

public class ConditionConstructBarrack : ICondition
{
	public GameObject barrackPrefab;
	protected ResourceManager resourceManager;
	public UILabel tooltip;
	
	void Start ()
	{
		resourceManager = ResourceManager.GetResourceManager();
		if(tooltip != null)
		{
			tooltip.text = barrackPrefab.GetComponent<EntityCost>().cost.ToString();
		}
	}
	
	public override bool Test()
	{
		EntityCost cost = barrackPrefab.GetComponent<EntityCost>();
		return cost.cost <= resourceManager.gold;
	}
}
