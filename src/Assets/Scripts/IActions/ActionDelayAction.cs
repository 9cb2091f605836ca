/*
 * Runs another action after a delay chosen by typeDelay: a number of frames, the end of the frame,
 * some seconds, or the next fixed update.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

#endregion

public class ActionDelayAction : IAction
{

    #region - Public Properties -

    public IAction action;
	public int frames;

	public TypeDelay typeDelay = TypeDelay.Seconds;
	public float seconds = 1f;

    #endregion

    #region - Inherited methods -

    public override void Act(GameObject agent)
    {
        if (action != null)
        {
            // The coroutine runs on this component, so deactivating or destroying its GameObject
            // during the wait cancels the action.
            StartCoroutine(DelayAction(agent));
        }
    }

	private IEnumerator DelayAction(GameObject agent)
	{
		switch (typeDelay)
		{
			case TypeDelay.Frames:
				// With frames at 0 nothing is yielded, and the action runs at once inside the Act
				// call.
				for (int i = 0; i < frames; i++)
				{
					yield return 0;
				}
				break;

			case TypeDelay.EndOfFrame:
				yield return new WaitForEndOfFrame();
				break;

			case TypeDelay.Seconds:
				yield return new WaitForSeconds(seconds);
				break;

			case TypeDelay.FixedUpdate:
				yield return new WaitForFixedUpdate();
				break;
		}

		action.Act(agent);
	}
	#endregion
}
