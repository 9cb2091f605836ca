/*
 * Closes the level troops menu and shows the in-game GUI and the pause button in its place.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionHideLevelTroopsMenu : IAction
{

	#region - Public Properties -

	public GameObject guiLevelsTroopsMenu;
	public GameObject inGameGuiParent;
	public GameObject pauseButtonObject;
	#endregion

	#region - Inherited methods -

	public override void Act(GameObject agent)
	{
		guiLevelsTroopsMenu.SetActive(false);
		inGameGuiParent.SetActive(true);
		pauseButtonObject.SetActive(true);
	}

	#endregion

}
