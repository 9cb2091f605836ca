/*
 * Stores 0 under GameManager.INTRO_SHOULD_PLAY, reloads the current scene, then calls
 * PauseInGame.Resume.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionRestartLevel : IAction
{

    #region - Public Properties -

    #endregion

    #region - Inherited methods -

    public override void Act(GameObject agent)
    {
        PlayerPrefs.SetInt(GameManager.INTRO_SHOULD_PLAY, 0);
        Application.LoadLevel(Application.loadedLevel);
        PauseInGame.Resume();
    }

	#endregion
}
