using UnityEngine;

public class ActionPlayTweener : IAction {

	public bool playReverse;
	public UITweener tweener;
	public bool shouldReset;

	public override void Act(GameObject agent){
		if(tweener == null)
			return;

		// disable it and re-enable so it 'reset' position (if it was called before)
		tweener.enabled = false;
		tweener.enabled = true;

		// Play(true) plays forward, so playReverse is negated.
		tweener.Play( !playReverse );

		// Reset runs after Play has been started.
		if(shouldReset){
			tweener.Reset();
		}
	}
}
