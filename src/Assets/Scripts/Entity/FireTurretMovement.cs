/*
 * Turns this turret smoothly toward the turret's target around the vertical axis, and spins a gear
 * in proportion to the body's heading. The gear is set from its starting local rotation each
 * frame, so the turning never piles up.
 */
using UnityEngine;

public class FireTurretMovement : MonoBehaviour {
	
	public GameObject gear;
	
	public GameObject body;
	
	public Turret turret;
	
	public float turnProportion = 1.5f;
	
	public float rotationSpeed = 3f;
	
	protected Quaternion initialRotation;

	private void Start () {
		initialRotation = gear.transform.localRotation;
	}

	private void Update () {
		if (turret != null && turret.target != null) {
            Vector3 heading = (turret.target.transform.position - turret.transform.position).normalized;
            Vector3 euler = Quaternion.LookRotation(heading).eulerAngles;
            // Zeroing pitch and roll leaves only the yaw.
            euler.x = .0f; euler.z = .0f;
			
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(euler), Time.deltaTime * rotationSpeed);
		}
		
		Vector3 angle = body.transform.rotation.eulerAngles;
		// For example, body yaw 90 with proportion 1.5 turns the gear by -135 about its local X
		// axis.
		Quaternion newRotation = Quaternion.Euler(new Vector3(angle.y, 0f, 0f) * -turnProportion);
		gear.transform.localRotation = (initialRotation * newRotation);
	}
}
