/*
 * Runs a tutorial as a graph of steps starting at firstStep. Each finished step is deactivated and
 * its nextSteps are activated; once finishTutorial is set, the in-game GUI and pause button come
 * back and the finish action runs instead.
 */
using UnityEngine;

public class GUITutorial : MonoBehaviour
{
    public GUIStepTutorial firstStep;            // Primer Tutorial en el juego
    public GameObject inGameGUIParent;
    public GameObject pauseButtonObject;
    public bool finishTutorial = false;
    public GameObject[] skipTutorialButtons;
	public bool tutorialPlayed = false;
    public IAction finishAction;

    void Start()
    {
		// InitTutorial below stores "true", so on later runs the skip buttons are shown.
		tutorialPlayed = System.Boolean.Parse(PlayerPrefs.GetString( "TutorialPlayed", "false" ));
		if( tutorialPlayed )
		{
			for(int i = 0; i < skipTutorialButtons.Length; i++) {
				skipTutorialButtons[i].SetActive(true);
			}
		}
		InitTutorial();
    }

    public void ForwardStep(GUIStepTutorial actualStep)
    {
        actualStep.gameObject.SetActive(false);

        if(!finishTutorial)
        {
            foreach(GameObject go in actualStep.nextSteps)
            {
                go.SetActive(true);
                go.GetComponent<GUIStepTutorial>().ActivateStep();
            }
        }
        // Checked again after the next steps are activated, so a step whose start action sets
        // finishTutorial ends the tutorial in this same call.
        if (finishTutorial)
            FinishTutorial();
    }

    public void InitTutorial()
    {
        firstStep.gameObject.SetActive(true);
        firstStep.ActivateStep();
		PlayerPrefs.SetString( "TutorialPlayed", "true" );
    }
    
    public void CloseTutorial()
    {
        inGameGUIParent.SetActive(true);
        pauseButtonObject.SetActive(true);
    }

    public void FinishTutorial()
    {
        inGameGUIParent.SetActive(true);
        pauseButtonObject.SetActive(true);
        if (finishAction != null)
            finishAction.Act(null);
    }

    void OnDestroy()
    {
        PauseInGame.Resume();
    }
}
