/*
 * Writes each troop's info to PlayerPrefs, flushes them, then saves the XML of the assigned
 * UpgradesManager.
 */
using UnityEngine;

public class ActionSaveData : IAction 
{
	public UpgradesManager updateManager;
	
	public override void Act(GameObject agent)
	{
		for (int i = 0; i < updateManager.troopsInfo.Count; i++)
		{
			updateManager.troopsInfo[i].SetPlayerPrefs();
		}
		
		PlayerPrefs.Save();
		updateManager.SaveXml();
	}
}
