/*
 * Holds once eventTutorial is set to true from outside.
 */
using UnityEngine;

public class ConditionConfirmEvent : ICondition
{
	public bool eventTutorial = false;
	
	public override bool Test()
	{
		return eventTutorial;
	}
}
