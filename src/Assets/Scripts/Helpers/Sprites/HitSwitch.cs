/*
 * Toggles a boolean state each time its Damageable takes positive damage, plays a sound and tells
 * triggerListeners the new state. In one-shot mode the component destroys itself after the first
 * toggle. Its OnDestroy then removes the handler, destroys the listed behaviours and may switch
 * off the collider.
 */
using UnityEngine;

public class HitSwitch : MonoBehaviour {
	
	public delegate void TriggerSwitched(HitSwitch triggeredSwitch, bool isOn);
	public TriggerSwitched triggerListeners;
	public Damageable damageable;
	public bool currentState;
	public bool oneShotOnly = true;
	public MonoBehaviour[] behavioursToRemove;
	public string layerToChangeOnDeath;
	
	protected AudioManager audioManager;
	public AudioClip switchSound;
	
	// Use this for initialization
	void Start () {
		if (damageable == null) {
			damageable = GetComponentInChildren<Damageable>();
		}
		if (damageable != null) {
			damageable.listenersDamage +=  OnEntityDamaged;
		}
		// Expects an object tagged AudioManager that carries an AudioManager component.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	void OnDestroy() {
		if (damageable != null) {
			damageable.listenersDamage -=  OnEntityDamaged;
		}
		for (int i = 0; i < behavioursToRemove.Length; i++) {
			Destroy (behavioursToRemove[i]);
		}
		if (!string.IsNullOrEmpty(layerToChangeOnDeath)) {
			// The layer name is only checked for being non-empty; when it is, this object's
			// collider is switched off.
			collider.enabled = false;
		}
	}
	
	void OnEntityDamaged(Damageable damaged, float amount) {
		if (amount <= 0) {
			return;
		}
		currentState = !currentState;
		audioManager.PlayFXAtPoint(switchSound,transform.position);
		if (triggerListeners != null) {
			triggerListeners.Invoke (this,currentState);
		}
		if(oneShotOnly) {
			Destroy (this);
		}
	}
}
