/*
 * Turns on objectDeactivate when the Damageable invokes its listeners. Start subscribes, and the
 * handler unsubscribes after it activates the object, so it fires once.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionActivateObjectOnDestroyOther : MonoBehaviour
{

	#region - Pulic fields -

	public GameObject objectDeactivate;

	public Damageable damageable;

	#endregion

	#region - Implementation of Monobehavior -

	private void Start()
	{
		damageable.listeners += OnEntityDead;
	}

	#endregion

	#region - Custom implementation -

	public void OnEntityDead(Damageable damage)
	{
		if(objectDeactivate!= null)
		{
			objectDeactivate.SetActive(true);
		    damageable.listeners -= OnEntityDead;
		}
	}

	#endregion
}
