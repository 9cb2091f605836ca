/*
 * Keeps a list of the root transforms of objects touching this trigger, without duplicates and
 * without its own hierarchy. The list is emptied every LateUpdate, so it holds only contacts
 * reported since the last clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovementTrigger : MonoBehaviour {
	
	public List<Transform> targets = new List<Transform>();
    void OnTriggerEnter(Collider other)
    {
        if(other.transform.root == transform.root)
        {
            return;
        }

        if(!targets.Contains(other.transform.root))
        {
        	targets.Add(other.transform.root);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if(other.transform.root == transform.root)
        {
            return;
        }

        if(!targets.Contains(other.transform.root))
        {
        	targets.Add(other.transform.root);
        }
    }
	void LateUpdate() {
        targets.Clear();
	}
    /// <summary>
    /// LateUpdate does not run while the component is disabled, so the list is cleared here to
    /// avoid keeping stale entries.
    /// </summary>
    void OnDisable() {
        targets.Clear();
    }
}
