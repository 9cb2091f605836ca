/*
 * Each frame points LookAtPosition at the troop's attack target, or along its velocity when it has
 * none, at the troop's own height; an idle troop keeps its previous target.
 */
using UnityEngine;

public class TroopLookAtDirection : MonoBehaviour {
	public Troop troop;
	public LookAtPosition lookAtPosition;

    protected Vector3 target { get { return lookAtPosition.target; } set { lookAtPosition.target = value; } }

	// Use this for initialization
	void Start () {
		// Replaces any assigned troop with the Troop on this object, which must exist.
		troop = GetComponent<Troop>();
		lookAtPosition.transformToRotate = troop.transform;
		
		// Turns at the same maximum rate as the movement agent.
		lookAtPosition.rotationSpeed = troop.movementAgent.maxRotation;
	}
    	
	// Update is called once per frame
	void Update () {
		// This local shadows the target property; this.target below writes through to
		// lookAtPosition.
		Vector3 target = Vector3.zero;
		
        if (troop.attacker.target != null) {
            target = troop.attacker.target.transform.position;
        } else if (troop.movementAgent.velocity.magnitude != 0){
            target = troop.transform.position + troop.movementAgent.velocity;
        } else {
            return;
        }
		
		target.y = troop.transform.position.y;
		
		this.target = target;
	}	
}
