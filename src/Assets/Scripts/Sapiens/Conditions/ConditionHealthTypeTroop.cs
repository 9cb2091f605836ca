/*
 * Holds once any troop of typeTroop takes damage that leaves it below percentegeHealth of its
 * initial health, then stays true. Only troops tagged Troop when Start runs are watched.
 */
using UnityEngine;

public class ConditionHealthTypeTroop : ICondition 
{
	protected bool wound;
	public TypeTroop typeTroop;
	public float percentegeHealth;
	protected GameObject[] troops = new GameObject[0];

	void Start ()
	{
		troops = GameObject.FindGameObjectsWithTag("Troop");
	
		for (int i = 0; i < troops.Length; i++) 
		{
			Troop t = troops[i].GetComponent<Troop>();
			if(t.typeTroop == typeTroop)
				t.damageable.listenersDamage += OnTroopDamage;
			
		}
	}

	void OnDestroy()
	{
		for (int i = 0; i < troops.Length; i++)
		{
			if(troops[i] != null)
				troops[i].GetComponent<Troop>().damageable.listenersDamage -= OnTroopDamage;
		}
	}
	
	public override bool Test()
	{
		return wound;
	}

	public void OnTroopDamage(Damageable damaged,float amount)
	{
		// Example: 30 of 100 health gives 0.3, which is below a threshold of 0.5.
		if(damaged.health/damaged.initialHealth < percentegeHealth)
		{
			wound = true;
		}
	}
}
