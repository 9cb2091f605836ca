/*
 * Start loads the GeneralInfo level from PlayerPrefs, 0 if absent; each Act adds one and saves it
 * at once.
 */
using UnityEngine;

public class ActionUpdateLevelSetting : IAction 
{
	public GeneralInfo generalInfo;
	
	void Start()
	{
		int level = PlayerPrefs.GetInt(generalInfo.namePlayerPref, 0);
		generalInfo.level = level;
	}
	
	public override void Act(GameObject agent)
	{
		generalInfo.level = generalInfo.level + 1;
		PlayerPrefs.SetInt(generalInfo.namePlayerPref, generalInfo.level);
		PlayerPrefs.Save();
	}
}
