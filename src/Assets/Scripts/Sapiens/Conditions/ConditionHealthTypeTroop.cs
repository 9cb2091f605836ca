using UnityEngine;

public class ConditionHealthTypeTroop : ICondition 
{
	protected bool wound;
	public TypeTroop typeTroop;
	public float percentegeHealth;

	void Start ()
	{
		GameObject[] troops = GameObject.FindGameObjectsWithTag("Troop");
	
		for (int i = 0; i < troops.Length; i++) 
		{
			Troop t = troops[i].GetComponent<Troop>();
			if(t.typeTroop == typeTroop)
				t.damageable.listenersDamage += OnTroopDamage;
			
		}
	}
	
	public override bool Test()
	{
		return wound;
	}

	public void OnTroopDamage(Damageable damaged,float amount)
	{
		if(damaged.health/damaged.initialHealth < percentegeHealth)
		{
			wound = true;
		}
	}
}
