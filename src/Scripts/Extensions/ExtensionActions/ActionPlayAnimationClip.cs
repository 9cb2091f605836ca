/*
 * Crossfades to the clip by name; when no Animation is set, one is found in the root hierarchy at
 * Start.
 */
using UnityEngine;

public class ActionPlayAnimationClip : IAction {

	public Animation animation;
	public AnimationClip clip;

	// Use this for initialization
	void Start () {
		if(animation == null){
			animation = transform.root.GetComponentInChildren<Animation>();
		}
	}

	public override void Act(GameObject agent){
		if(animation != null && clip != null){
			animation.CrossFade( clip.name);
		}
	}
}
