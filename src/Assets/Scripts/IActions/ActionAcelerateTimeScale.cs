/*
 * Cycles the game speed on each call, 1 to 2 to 3 and back to 1; any other current scale, such as
 * 0, goes to 1.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionAcelerateTimeScale : IAction
{
    
	#region - Public Properties -

	public UIOneClickButton button;

	#endregion

	#region - Inherited methods -

	public override void Act(GameObject agent)
    {
		if ( Time.timeScale == 1 )
			Time.timeScale = 2;
		
		else if ( Time.timeScale == 2)
			Time.timeScale = 3;
		
		else
			Time.timeScale = 1;

		button.buttonSelected=false;
	}

	#endregion
}
