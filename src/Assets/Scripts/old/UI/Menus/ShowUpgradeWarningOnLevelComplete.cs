/*
 * Shows the warning panel once, when level levelIndex is completed and totalPoints is nonzero. A
 * PlayerPrefs flag then stops later showings, and the component removes itself whenever that flag
 * is set.
 */
using UnityEngine;

public class ShowUpgradeWarningOnLevelComplete : MonoBehaviour 
{
	private const string UPGRADE_INSTRUCTIONS_SHOWN_KEY = "UPGRADE_INSTRUCTIONS_SHOWN_KEY";
	
	public GameObject warningPanel;
	public int levelIndex;
	
	void OnEnable () 
	{
		if (PlayerPrefs.GetInt(UPGRADE_INSTRUCTIONS_SHOWN_KEY, 0) == 1)
		{
			Destroy(this);
			return;
		}
		
		GameManager gm = GameManager.instance;
		LevelInfo info = gm.GetInfoForLevel(levelIndex);
		
		if ( info != null && info.completed 
			&& UpgradesManager.instance.totalPoints != 0)
		{
			warningPanel.SetActive(true);
			PlayerPrefs.SetInt(UPGRADE_INSTRUCTIONS_SHOWN_KEY, 1);
		}
	}
}
