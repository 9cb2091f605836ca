/*
 * Sends RegisterEventSelectionRallyPoint(false) to the components on this GameObject, with no
 * error if none handles it.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionCancelSelectRallyPoint : IAction
{

	#region - Inherited methods -

	public override void Act(GameObject agent)
	{
		SendMessage("RegisterEventSelectionRallyPoint", false, SendMessageOptions.DontRequireReceiver);
	}

	#endregion
}
