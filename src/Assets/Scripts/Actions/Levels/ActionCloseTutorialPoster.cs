using UnityEngine;

/// <summary>
/// Action that causes the close of the poster element
/// </summary>
public class ActionCloseTutorialPoster : IAction
{
	/// <summary>
	/// The poster we wish to close
	/// </summary>
	public GameObject poster;
	public GUIStepTutorial step;

	public override void Act(GameObject agent)
	{
		poster.SetActive(false);

		GameObject guiTutorial = GameObject.FindGameObjectWithTag("GUITutorial");
		if(guiTutorial != null)
		{
			// DontRequireReceiver lets the broadcast pass without error when no child handles
			// CloseTutorial.
			guiTutorial.BroadcastMessage("CloseTutorial", SendMessageOptions.DontRequireReceiver);
		}
		PauseInGame.Resume();

		// The step is optional; it is finished only after play has resumed.
		if(step != null)	
			step.FinishStep();
	}
}
