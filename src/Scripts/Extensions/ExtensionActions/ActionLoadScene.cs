/*
 * Loads a scene, either directly or through a loading screen that reads the target from the level
 * preference, marks the intro to play, and resumes time.
 */
using UnityEngine;

public class ActionLoadScene : IAction {
	public string scene;
	
	public bool showLoadingScreen = true;
	public string loadingScreen = "LoadingScreen";
	
	/// <summary>
	/// Loads the scene.
	/// </summary>
	public override void Act(GameObject agent) {
		PlayerPrefs.SetInt(GameManager.INTRO_SHOULD_PLAY, 1);
		
		if(showLoadingScreen){
			PlayerPrefs.SetString("level", scene);
			Application.LoadLevel(loadingScreen);
		}else{
			Application.LoadLevel(scene);
		}
		
		// resume time
		PauseInGame.Resume();
	}
}
