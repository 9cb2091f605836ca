/*
 * Ends the tutorial by flagging GUITutorial as finished, calling FinishTutorial and resuming the
 * paused game.
 */
using UnityEngine;

/// <summary>
/// Action that finish the tutorial
/// </summary>
public class ActionDeactivateTutorial : IAction 
{
	protected GUITutorial guiTutorial;
	public GUIStepTutorial step;
    protected GameObject guiManagerHints;

    void OnEnable()
    {
		GameObject goManager = GameObject.FindGameObjectWithTag("GUITutorial");
		// guiTutorial stays null when no GUITutorial-tagged object exists on enable, and Act needs
		// it set.
		if(goManager != null)
		{
			guiTutorial = goManager.GetComponent<GUITutorial>();
		}

        guiManagerHints = GameObject.FindGameObjectWithTag("GUIManagerHints");
    }

    public override void Act(GameObject agent)
    {
        guiTutorial.finishTutorial = true;
        guiTutorial.FinishTutorial();
        PauseInGame.Resume();
    }
}
