/*
 * Holds from the first test that finds an object tagged Barrack, and stays true after that.
 */
using UnityEngine;

public class ConditionBarrackIsConstruck : ICondition 
{
	protected bool isBarrackConstruct;
	
	public override bool Test()
	{
		if(!isBarrackConstruct && GameObject.FindGameObjectWithTag("Barrack") != null)
		{
			isBarrackConstruct = true;
		}
		return isBarrackConstruct;
	}
}
