/*
 * Finds every LevelFlag in the scene and calls SetupLevelFlag on each one.
 */
using UnityEngine;

public class ActionResetLevelFlags : IAction {

	public override void Act(GameObject agent){

		// reset level flags
		LevelFlag[] flags = FindObjectsOfType( typeof( LevelFlag ) ) as LevelFlag[];
		
		for(int i = 0; i < flags.Length; i++){
			flags[i].SetupLevelFlag();
		}
	}
}
