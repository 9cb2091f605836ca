using UnityEngine;

/// <summary>
/// Shakes its object for some seconds with the given intensity, then puts it back
/// </summary>
public class Shake : MonoBehaviour {
	public float intensity = 0.1f;
	public float seconds = 0.5f;

	protected float timeLeft;
	protected Vector3 restPosition;

	public void StartShake() {
		if (timeLeft <= 0f) {
			restPosition = transform.localPosition;
		}
		timeLeft = seconds;
	}

	void Update() {
		if (timeLeft <= 0f) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f) {
			transform.localPosition = restPosition;
			return;
		}
		transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * intensity;
	}
}
