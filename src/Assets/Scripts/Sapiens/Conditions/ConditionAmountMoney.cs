/*
 * Holds once current gold reaches amountMoney. resourceManager is fetched in Start, so Test relies
 * on Start having run.
 */
using UnityEngine;

public class ConditionAmountMoney : ICondition 
{
	public float amountMoney;
	protected ResourceManager resourceManager;
	
	void Start ()
	{
		resourceManager = ResourceManager.GetResourceManager();
	}
	
	public override bool Test()
	{
		if(amountMoney <= resourceManager.gold)
		{
			return true;
		}
		return false;
	}
}
