/*
 * Activates emptySlot when the door's Damageable calls its listeners.
 */
using UnityEngine;

public class TriggerUnlockBarrackEmptySlotWithDoor : MonoBehaviour
{
    public Door door;
    public GameObject emptySlot;

	// Use this for initialization
	void Start () 
    {
        door.damageable.listeners += OnEntityDead;
	}

    public void OnEntityDead(Damageable damageable)
    {
        emptySlot.SetActive(true);
    }
}
