using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// A node of the upgrade tree. A root stands for a troop type (typeTroop, no upgrade); its children are the upgrades.
[System.Serializable]
public class TroopInfo
{
	public string name = string.Empty;
	public string description = string.Empty;
	
	public TypeTroop typeTroop = TypeTroop.None;
	public TroopUpgradeInfo upgrade;
	
	public List<TroopInfo> children = new List<TroopInfo>();
	public int maxChildrenInSameRow = 1;
	
	// Writes what the levels read: PlayerPrefs <typeTroop> = prefab of the last bought upgrade of the branch that
	// has one (no key: the level's own prefab), and PlayerPrefs <skill> = "true"/"false" for every skill upgrade.
	public void SetPlayerPrefs()
	{
		string troopPrefab = SetSkillsAndFindPrefab(string.Empty);
		if (typeTroop == TypeTroop.None) return;
		
		if (string.IsNullOrEmpty(troopPrefab))
		{
			PlayerPrefs.DeleteKey(typeTroop.ToString());
		}
		else
		{
			PlayerPrefs.SetString(typeTroop.ToString(), troopPrefab);
		}
	}
	
	protected string SetSkillsAndFindPrefab(string troopPrefab)
	{
		if (upgrade != null)
		{
			if (!string.IsNullOrEmpty(upgrade.skill))
			{
				PlayerPrefs.SetString(upgrade.skill, upgrade.enabled ? "true" : "false");
			}
			if (upgrade.enabled && !string.IsNullOrEmpty(upgrade.troopPrefab))
			{
				troopPrefab = upgrade.troopPrefab;
			}
		}
		for (int i = 0; i < children.Count; i++)
		{
			troopPrefab = children[i].SetSkillsAndFindPrefab(troopPrefab);
		}
		return troopPrefab;
	}
	
	public int GetSpentPoints()
	{
		int points = (upgrade != null && upgrade.enabled) ? upgrade.cost : 0;
		for (int i = 0; i < children.Count; i++)
		{
			points += children[i].GetSpentPoints();
		}
		return points;
	}
	
	public void ResetUpgrades()
	{
		if (upgrade != null)
		{
			upgrade.enabled = false;
		}
		for (int i = 0; i < children.Count; i++)
		{
			children[i].ResetUpgrades();
		}
	}
	
	public void LoadFromXml(XmlElement root)
	{
		if (upgrade != null)
		{
			XmlElement element = XMLHelper.GetOrCreateElementWithAttribute(root, root.OwnerDocument, "Upgrade", "name", name);
			if (element.HasAttribute("enabled"))
			{
				upgrade.enabled = bool.Parse(element.GetAttribute("enabled"));
			}
		}
		for (int i = 0; i < children.Count; i++)
		{
			children[i].LoadFromXml(root);
		}
	}
	
	public void SaveToXml(XmlElement root)
	{
		if (upgrade != null)
		{
			XmlElement element = XMLHelper.GetOrCreateElementWithAttribute(root, root.OwnerDocument, "Upgrade", "name", name);
			element.SetAttribute("enabled", upgrade.enabled.ToString());
		}
		for (int i = 0; i < children.Count; i++)
		{
			children[i].SaveToXml(root);
		}
	}
}
