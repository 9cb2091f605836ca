/*
 * Wipes and saves PlayerPrefs, then resets the game state.
 */
using UnityEngine;

public class ActionDeleteAllData : IAction 
{
	public override void Act(GameObject agent)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		GameManager.instance.ResetGame();
	}
}
