/*
 * Builds an upgrade tree from UpgradesManager.instance.troopsInfo each time the object is enabled,
 * and destroys it on disable. ShowMenu lays out one root slot per troop with children, in columns
 * left to right. ConstructBranch recursively adds a button for each child, one vOffset above its
 * parent and parented to it, so destroying a root removes its branch.
 */
using UnityEngine;

public class BuildUpgradeMenu : MonoBehaviour 
{
	public GameObject troopSlotPrefab;
	public GameObject upgradeButtonPrefab;
	
	public float hOffset = 90.0f;
	public float vOffset = 110.0f;
	
	/// <summary>
	/// Indexed like troopsInfo, so entries for troops without children stay null.
	/// </summary>
	protected GameObject[] troopSlotObjects = new GameObject[0];
	
	void OnEnable()
	{
		ShowMenu();
	}
	
	void OnDisable()
	{
		DestroyMenu();
	}
	
	private void DestroyMenu()
	{
		for (int i = 0; i < troopSlotObjects.Length; i++)
		{
			Destroy(troopSlotObjects[i]);
		}
	}
	
	public void ShowMenu()
	{
		DestroyMenu();
		troopSlotObjects = new GameObject[UpgradesManager.instance.troopsInfo.Count];
		
		Vector3 offsetForColumn = Vector3.zero;
		for (int i = 0; i < UpgradesManager.instance.troopsInfo.Count; i++)
		{
			TroopInfo troopInfo = UpgradesManager.instance.troopsInfo[i];
			if (troopInfo.children.Count <= 0) continue;
			
			int maxInASingleRow = troopInfo.maxChildrenInSameRow;
			GameObject troopSlot = GameObjectUtils.Instantiate(troopSlotPrefab, false, transform);
			// Centres the slot in its column: with maxChildrenInSameRow 3 and hOffset 90, it sits
			// 135 right of the column start.
			troopSlot.transform.localPosition = offsetForColumn + Vector3.right * (float)maxInASingleRow * 0.5f * hOffset;
			
			troopSlot.transform.localScale = Vector3.one;
			troopSlot.transform.localRotation = Quaternion.identity;
			
			UIUpgradeButton upgradeButton = troopSlot.GetComponent<UIUpgradeButton>();
			upgradeButton.troopInfo = troopInfo;
			ConstructBranch(upgradeButton);
			
			// Net step is maxInASingleRow * hOffset, because the -1 and +hOffset cancel; for
			// example, 3 * 90 = 270.
			offsetForColumn += Vector3.right * ((float)(maxInASingleRow - 1) * hOffset + hOffset);
			
			troopSlotObjects[i] = troopSlot; 
		}
	}
	
	protected void ConstructBranch(UIUpgradeButton upgradeButton)
	{
		if (upgradeButton == null || upgradeButton.troopInfo == null) return;
		
		TroopInfo troopInfo = upgradeButton.troopInfo;
		upgradeButton.UpdateState();
		
		// Children start half the parent's row width to the left and one vOffset up: with 2 per
		// row and the defaults, x = -90 and y = 110.
		Vector3 offsetForChildren = Vector3.up * vOffset + Vector3.right * (float) (-troopInfo.maxChildrenInSameRow) * 0.5f * hOffset;
		
		for (int i = 0; i < troopInfo.children.Count; i++)
		{
			GameObject troopSlot = GameObjectUtils.Instantiate(upgradeButtonPrefab, false, null);
			UIUpgradeButton childButton = troopSlot.GetComponent<UIUpgradeButton>();
			
			childButton.troopInfo = troopInfo.children[i];
			ConstructBranch(childButton);
			
			int maxInASingleRow = childButton.troopInfo.maxChildrenInSameRow;
			
			troopSlot.transform.parent = upgradeButton.transform;
			troopSlot.transform.localScale = Vector3.one;
			troopSlot.transform.localRotation = Quaternion.identity;
			
			troopSlot.transform.localPosition = offsetForChildren + Vector3.right * (float) maxInASingleRow * 0.5f * hOffset;
			childButton.parentChildrenUpdate = upgradeButton.gameObject;
			
			offsetForChildren += Vector3.right * ((float)(maxInASingleRow - 1) * hOffset + hOffset); 
		}
	}
}
