/*
 * Loads the scene named MainMenu, which must be in the build settings for the load to succeed.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionQuitLevel : IAction
{

	#region - Public Properties -

	#endregion

	#region - Inherited methods -

	public override void Act(GameObject agent)
	{
		Application.LoadLevel("MainMenu");
	}

	#endregion

}
