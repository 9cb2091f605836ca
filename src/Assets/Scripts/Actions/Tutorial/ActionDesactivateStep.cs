using UnityEngine;

/// <summary>
/// Action to deactivate a step.
/// </summary>
public class ActionDesactivateStep : IAction 
{
    /// <summary>
    /// The step to desactivate
    /// </summary>
    public GUIStepTutorial step;

    public override void Act(GameObject agent)
	{
		// Steps that are already inactive are left alone, so repeated calls change nothing.
		if(step.gameObject.activeSelf)
		{		
			step.gameObject.SetActive(false);
		}
    }
}
