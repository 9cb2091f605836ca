/*
 * Each frame, sets the tutorial condition's event flag once the watched health is at or below the
 * health threshold.
 */
using UnityEngine;

public class GUINottificationHealth : MonoBehaviour
{
	public ConditionConfirmEvent condition;
    public float health;
    public Damageable damageable;
	// Update is called once per frame
	void Update ()
    {
	    if ( (damageable.health <= health) && (condition != null))
            condition.eventTutorial = true;
	}
}
