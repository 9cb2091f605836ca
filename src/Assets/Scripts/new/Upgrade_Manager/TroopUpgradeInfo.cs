using UnityEngine;

// One upgrade of the out-of-game tree: its price in points, whether it is bought, and what it puts in play.
[System.Serializable]
public class TroopUpgradeInfo
{
	public int cost;
	public bool enabled;
	
	// Resources path of the troop prefab that replaces its troop type in the levels (empty: none)
	public string troopPrefab = string.Empty;
	
	// internalName of the SkillUpdater that this upgrade switches on (empty: none)
	public string skill = string.Empty;
}
