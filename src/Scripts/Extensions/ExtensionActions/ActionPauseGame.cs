/*
 * Pauses the game, or resumes it when shouldResumeInstead is set.
 */
using UnityEngine;

public class ActionPauseGame : IAction {
	
	public bool shouldResumeInstead;
	
	public override void Act(GameObject agent){
		if(shouldResumeInstead){
			PauseInGame.Resume();
		}else{
			PauseInGame.Pause();
		}
	}
}
