/*
 * Starts the level once. The LevelManager is found by tag on each call, and BeginLevel is skipped
 * when beginLevel is already set, so repeated presses do nothing.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionBeginLevel : IAction
{

    #region - Public Properties -

    protected LevelManager levelManager;
    #endregion

    #region - Inherited methods -

    public override void Act(GameObject agent)
	{
        levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();

        if (!levelManager.beginLevel)
        {
            levelManager.BeginLevel();
        }
    }

	#endregion
}
