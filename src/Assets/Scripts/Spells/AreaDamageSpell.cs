/*
 * Each frame, has a weapon attack the first target its range detector reports, and destroys the
 * whole GameObject once duration has elapsed. In one-shot mode attacks stop after the first shot;
 * a negative duration never expires here.
 */
using UnityEngine;

public class AreaDamageSpell : MonoBehaviour {
	
	public AreaWeapon weapon;
	
	public float mRange = 2;
	public float duration = 2;
	public bool oneShot = true;
	protected float timeElapsed;
	protected bool shotDone;
	
	public float range{
		get {
			return mRange;
		}
		set {
			mRange = value;
			SphereCollider sphereCollider = weapon.rangeDetector.collider as SphereCollider;
			if (sphereCollider != null) {
				sphereCollider.radius = mRange;
			}
		}
	}
	
	public float timeLeft {
		get {
			return duration - timeElapsed;
		}
	}
	
	// Update is called once per frame
	void Update () {
		timeElapsed+=Time.deltaTime;
		
		if (!shotDone) {
			if (duration < 0 || timeElapsed < duration) {
				if (weapon.rangeDetector.targets.Count > 0) {
					bool readyBeforeShot = weapon.isReady;
					weapon.Attack( weapon.rangeDetector.targets[0] );
					// A shot counts only if the weapon was ready before the call and not after it,
					// which means this call fired.
					if (oneShot && readyBeforeShot && !weapon.isReady) {
						shotDone = true;
					}
				}
			}
		}
		if (duration >= 0 && timeElapsed >= duration) {
			Destroy(gameObject);
		}
	}
	void OnEnable() {
		// The self-assignment runs the setter, so the collider radius matches mRange.
		range = range;
	}
}
