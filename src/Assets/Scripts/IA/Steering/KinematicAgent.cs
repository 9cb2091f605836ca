using UnityEngine;

/// <summary>
/// Moves its object every frame with the linear steering of its steering algorithm,
/// clamped by maxSpeed. Play and Stop start and stop the movement.
/// </summary>
public class KinematicAgent : MonoBehaviour {
	public Vector3 velocity;
	public float maxSpeed = 3f;
	public float maxRotation = 360f;
	public ISteeringAlgorithm steeringAlgorithm;

	protected bool isPlaying = true;

	public void Play() {
		isPlaying = true;
	}

	public void Stop() {
		isPlaying = false;
		velocity = Vector3.zero;
	}

	// private: a subclass with its own Update (ParabolicProjectile) replaces it
	void Update() {
		if (!isPlaying || steeringAlgorithm == null) {
			velocity = Vector3.zero;
			return;
		}
		if (steeringAlgorithm.agent == null) {
			steeringAlgorithm.agent = this;
		}
		velocity = steeringAlgorithm.getLinearSteering();
		if (velocity.sqrMagnitude > maxSpeed * maxSpeed) {
			velocity = velocity.normalized * maxSpeed;
		}
		transform.position += velocity * Time.deltaTime;
	}
}
