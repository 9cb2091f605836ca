/*
 * Nudges anything with a Damageable on the touching collider's transform out of the barrack's
 * trigger. It moves that object's root toward the barrack's closest graph node at one unit per
 * second.
 */
using UnityEngine;

public class PushOutOfBarrack : MonoBehaviour 
{
    public Barrack barrack;

    void OnTriggerStay(Collider other)
    {
        if (other.transform.GetComponent<Damageable>() == null)
        {
            return;
        }
        Vector3 movePosition = other.transform.root.position;
        movePosition += (barrack.closestNodePosition - movePosition).normalized * Time.deltaTime;
        other.transform.root.position = movePosition;
    }
}
