/*
 * True when the Animation, found in the root hierarchy at Start if unset, exists and is not
 * playing.
 */
using UnityEngine;

public class ConditionAnimationIsNotPlaying : ICondition {
	public Animation animationToCheck;
	
	void Start () {
		if(animationToCheck == null){
			animationToCheck = transform.root.GetComponentInChildren<Animation>();
        }
	}
	
	public override bool Test(){
		return animationToCheck != null && !animationToCheck.isPlaying;
	}
}
