/*
 * One tutorial step: ActivateStep notifies listeners and runs the start action, Update waits for
 * the condition, and FinishStep notifies listeners, runs the finish action and asks the tutorial
 * to advance.
 */
using UnityEngine;

public class GUIStepTutorial : MonoBehaviour 
{
	public GUITutorial tutorial;
    public GameObject[] nextSteps;
    public IAction startAction;     // Accion a ejecutar al comienzo del paso/tutorial
    public IAction action;
    public IAction finishAction;
    public ICondition condition;

    public delegate void OnStepActivate(bool activate);
    public OnStepActivate listeners;
    protected bool verificated;

    public void ActivateStep()
    {
        if(listeners!=null)
        {
            listeners(true);
            
        }
        if (startAction != null)
            startAction.Act(null);
    }

	// Update is called once per frame
	void Update () 
    {
        // A null condition passes at once. With an action set, the action runs and the component
        // disables itself, so this class no longer calls FinishStep on its own.
        if (condition == null || condition.Test())
        {
            if (action != null)
            {
                action.Act(null);
                enabled = false;
            }
            else if (!verificated)
                FinishStep();
        }
	}

	public void FinishStep()
	{
        if(listeners!=null)
            listeners(false);
        if (finishAction != null && !verificated)
        {
            verificated = true;
            finishAction.Act(null);
        }
        tutorial.ForwardStep(this);
	}
}
