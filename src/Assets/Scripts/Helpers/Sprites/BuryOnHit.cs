/*
 * Sinks an object in steps as its Damageable takes damage, and again on death, by moving the
 * target of a SpringPosition that it adds to itself. The damage and death handlers lower
 * targetPosition. Update adds a random shake offset around that position until the shake times
 * out, then disables the component.
 */
using UnityEngine;

public class BuryOnHit : MonoBehaviour {
	public Damageable damageable;
	public bool useLocalY;
	
	public float totalDisplacement = 1;
	public float displacementOnDeath = .5f;
	public float impulseAmount = 1;
	
	public float shakeAmount = .2f;
	public float maxShakeAmount = 3;
	public float minimumDamage = 3;
	public  float shakeDuration = .6f;
	protected float invShakeDuration = 1;
	public bool shouldShake = true;
	public Vector3 shakeRange = new Vector3(.1f,0,.1f);
	
	
	
    protected float currentShakeAmount;
    protected float currentShakeDuration;
    protected SpringPosition spring;
	protected Vector3 targetPosition = new Vector3(.5f,0,.5f);
	
	// Use this for initialization
	void Start () {
		if (damageable == null) {
			damageable = GetComponentInChildren<Damageable>();
		}
		if (damageable != null) {
			damageable.listenersDamage +=  OnEntityDamaged;
			damageable.listeners += OnEntityDead;
		}
		// Reset our position by a portion of its life
		if (damageable == null || damageable.initialHealth == 0) {
			impulseAmount = 0;
		} else {
			// Spreads totalDisplacement across the full health: with totalDisplacement 1 and
			// initialHealth 200, each point of damage sinks 0.005, so 40 damage sinks 0.2.
			impulseAmount=totalDisplacement/damageable.initialHealth;
		}
		spring = gameObject.AddComponent<SpringPosition>();
		targetPosition = gameObject.transform.localPosition;
		currentShakeAmount = 0;
		if (shakeDuration == 0) shakeDuration = 1;
        else shakeDuration = Mathf.Max(-shakeDuration, shakeDuration);
		invShakeDuration = 1/shakeDuration;
	}
	
	void Update () {
		// The counter is set to 1 on a hit and drops by deltaTime/shakeDuration, so with
		// shakeDuration 0.6 the shake ends after 0.6 seconds.
		currentShakeDuration -= Time.deltaTime * invShakeDuration ;
        if (currentShakeDuration <= 0f)
        {
			spring.target = targetPosition;
            currentShakeAmount = 0f;
            // Disabling stops Update until the next hit that is large enough enables it again.
            enabled = false;
        } else {
			if (useLocalY) {
				spring.target = targetPosition +currentShakeAmount * (transform.right*
					Random.Range (-shakeRange.x,shakeRange.x) +
					transform.up*
					Random.Range (-shakeRange.y,shakeRange.y)+
					transform.forward*
					Random.Range (-shakeRange.z,shakeRange.z));
			} else {
				spring.target = targetPosition +
					currentShakeAmount * new Vector3(
						Random.Range (-shakeRange.x,shakeRange.x),
						Random.Range (-shakeRange.y,shakeRange.y),
						Random.Range (-shakeRange.z,shakeRange.z));
			}
		}   
	}
	/// <summary>
	/// Returns the spring to the sunk rest position and drops any shake offset in progress.
	/// </summary>
	void OnDisable() {
		if (spring!= null) {
			spring.target = targetPosition;
		}
	}
	void OnDestroy() {
		if (damageable != null) {
			damageable.listenersDamage -=  OnEntityDamaged;
			damageable.listeners -= OnEntityDead;
		}
		Destroy(spring);
	}
	
	void OnEntityDamaged(Damageable damageable_, float amount) {
		if (shouldShake && amount > minimumDamage) {
			currentShakeDuration = 1;
	        // Shake strength adds up across hits to at most maxShakeAmount: with shakeAmount 0.2,
	        // a 10-point hit adds 2, and a second such hit stops at 3.
	        currentShakeAmount = Mathf.Min(maxShakeAmount,currentShakeAmount + shakeAmount* amount);
	        enabled = true;
		}
		// Sinking happens on every damage event, including ones too small to shake.
		float impulse = impulseAmount * amount;
		if (useLocalY) {
			targetPosition -= gameObject.transform.up*impulse;
		} else {
			targetPosition -=Vector3.up*impulse;
		}
		spring.enabled=true;
		spring.target = targetPosition;
	}
	
	void OnEntityDead(Damageable damageable_) {
		if (useLocalY) {
			targetPosition -= gameObject.transform.up*displacementOnDeath;
		} else {
			targetPosition -=Vector3.up*displacementOnDeath;
		}
		spring.enabled=true;
		spring.target = targetPosition;
	}
}
