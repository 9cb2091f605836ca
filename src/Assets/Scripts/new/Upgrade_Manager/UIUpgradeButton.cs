using UnityEngine;

// A button of the upgrade tree (BuildUpgradeMenu). Its ConditionCanPurchaseUpdateOutGame and ActionEnableUpgrade,
// on the same object, get its upgrade through SetUpgradeInfo.
public class UIUpgradeButton : MonoBehaviour
{
	public TroopInfo troopInfo;
	public TroopUpgradeInfo troopUpgradeInfo;
	public GameObject parentChildrenUpdate;
	
	// Shown while the upgrade is bought
	public GameObject enabledSign;
	
	protected bool shownEnabled;
	
	public void UpdateState()
	{
		troopUpgradeInfo = troopInfo != null ? troopInfo.upgrade : null;
		if (troopUpgradeInfo != null)
		{
			SendMessage("SetUpgradeInfo", troopUpgradeInfo, SendMessageOptions.DontRequireReceiver);
		}
		shownEnabled = troopUpgradeInfo != null && troopUpgradeInfo.enabled;
		if (enabledSign != null)
		{
			enabledSign.SetActive(shownEnabled);
		}
	}
	
	void Update()
	{
		if (troopUpgradeInfo != null && troopUpgradeInfo.enabled != shownEnabled)
		{
			UpdateState();
		}
	}
}
