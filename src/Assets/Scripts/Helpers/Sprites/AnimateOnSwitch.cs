/*
 * Plays an animation whenever the linked HitSwitch reports that it was switched on; switching it
 * off does nothing. The handler is subscribed in Start and removed on destroy.
 */
using UnityEngine;

public class AnimateOnSwitch : MonoBehaviour {
	public Animation animationToPlay;
	public HitSwitch switchObject;
	
	// Use this for initialization
	void Start () {
		if (switchObject != null) {
			switchObject.triggerListeners +=OnSwitch;
		}
	}
	void OnDestroy() {
		if (switchObject != null) {
			switchObject.triggerListeners -=OnSwitch;
		}
	}
	
	void OnSwitch(HitSwitch triggeredSwitch, bool isOn) {
		if (animationToPlay == null) {
			return;
		}
		if (isOn) {
			animationToPlay.Play ();
		}
	}
}
