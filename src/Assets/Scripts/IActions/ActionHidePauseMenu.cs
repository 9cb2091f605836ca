/*
 * Closes the pause menu and brings back the in-game GUI and the pause button anchor.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionHidePauseMenu : IAction
{

	#region - Public Properties -
	
	public GameObject pauseMenu;
	public GameObject inGameGUIParent;
	public GameObject guiPauseButtonAnchor;
	#endregion

	#region - Inherited methods -

	public override void Act(GameObject agent)
	{
		pauseMenu.SetActive(false);
		inGameGUIParent.SetActive(true);
		guiPauseButtonAnchor.SetActive(true);
    }

	#endregion

}
