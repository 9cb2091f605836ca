/*
 * Holds when the damageable's health drops to health or below, and also when no damageable is set
 * or it has been destroyed.
 */
using UnityEngine;

public class ConditionHealthObject : ICondition
{
	public Damageable damageable;
	public float health;
	
	public override bool Test()
	{
		if(damageable == null)
		{
			return true;
		}
		
		if(damageable.health <= health)
		{
			return true;
		}
		
		return false;
	}
}
