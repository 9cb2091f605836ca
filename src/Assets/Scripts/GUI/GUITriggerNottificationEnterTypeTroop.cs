/*
 * Sets the tutorial condition's flag when a BadBoys damageable enters this trigger and typeTroop
 * is None or equals the Troop type on the entrant's parent.
 */
using UnityEngine;

public class GUITriggerNottificationEnterTypeTroop : MonoBehaviour 
{
	public ConditionConfirmEvent condition;
    public TypeTroop typeTroop;
	void OnTriggerEnter( Collider other )
	{
		if( condition != null )
		{
			Damageable damageable = other.GetComponent<Damageable>();
			if( damageable != null && damageable.entityArmy == ArmyType.BadBoys && (typeTroop == TypeTroop.None || damageable.transform.parent.GetComponent<Troop>().typeTroop == typeTroop ))
				condition.eventTutorial = true;
		}
	}
}
