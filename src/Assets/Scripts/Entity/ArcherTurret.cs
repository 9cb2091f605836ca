/*
 * Each frame, aims the look-at helper at the attacker's target while one exists.
 */
using UnityEngine;

public class ArcherTurret : MonoBehaviour {

	public Attacker attacker;
	
	public LookAtPosition lookAtPosition;

	private void Update ()
	{	
		if (attacker != null && attacker.target != null) {
			lookAtPosition.target = attacker.target.transform.position;
			// Uses the helper's own height so the aim point sits level with it.
			lookAtPosition.target.y = lookAtPosition.transform.position.y;
		}
	}
}
