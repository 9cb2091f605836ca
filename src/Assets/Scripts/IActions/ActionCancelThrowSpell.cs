/*
 * Sends RegisterEventFireBall(false) to the components on this GameObject, with no error if none
 * handles it.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionCancelThrowSpell : IAction
{

	#region - Inherited methods -

	public override void Act(GameObject agent)
	{
		SendMessage("RegisterEventFireBall", false, SendMessageOptions.DontRequireReceiver);
	}

	#endregion
}
