/*
 * Holds the upgrade tree as a list of troop roots. Points left are the campaign points minus what
 * each root reports as spent, and an upgrade is bought only while it is unbought and affordable.
 * Awake sets instance and restores purchases from a PlayerPrefs XML string, which SaveXml writes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class UpgradesManager : MonoBehaviour
{
	protected const string UPGRADES_DATA = "UPGRADES_DATA";
	
	public static UpgradesManager instance;
	
	// The roots of the upgrade tree, one a troop type
	public List<TroopInfo> troopsInfo = new List<TroopInfo>();
	
	// The stars won in the campaign
	public int totalPoints
	{
		get { return GameManager.instance.GetPointsUnlocked(); }
	}
	
	/// <summary>
	/// Recomputed on each read: 12 campaign points, with roots spending 3 and 4, leave 5.
	/// </summary>
	public int leftPoints
	{
		get
		{
			int spent = 0;
			for (int i = 0; i < troopsInfo.Count; i++)
			{
				spent += troopsInfo[i].GetSpentPoints();
			}
			return totalPoints - spent;
		}
	}
	
	void Awake()
	{
		instance = this;
		LoadXml();
	}
	
	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
	
	public void EnableUpgrade(TroopUpgradeInfo upgrade)
	{
		// A cost equal to leftPoints is accepted and leaves zero points; nothing is persisted
		// until SaveXml runs.
		if (upgrade == null || upgrade.enabled || upgrade.cost > leftPoints) return;
		upgrade.enabled = true;
	}
	
	public void ResetUpgrades()
	{
		for (int i = 0; i < troopsInfo.Count; i++)
		{
			troopsInfo[i].ResetUpgrades();
		}
	}
	
	// Keeps what was bought in PlayerPrefs: <Upgrades><Upgrade name="..." enabled="True"/>...</Upgrades>
	public void SaveXml()
	{
		XmlDocument doc = new XmlDocument();
		XmlElement root = XMLHelper.GetOrCreateElement(doc, doc, "Upgrades");
		for (int i = 0; i < troopsInfo.Count; i++)
		{
			troopsInfo[i].SaveToXml(root);
		}
		PlayerPrefs.SetString(UPGRADES_DATA, doc.OuterXml);
		PlayerPrefs.Save();
	}
	
	protected void LoadXml()
	{
		string data = PlayerPrefs.GetString(UPGRADES_DATA, string.Empty);
		// With nothing saved yet, the serialized upgrade state stays as it is.
		if (string.IsNullOrEmpty(data)) return;
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(data);
		for (int i = 0; i < troopsInfo.Count; i++)
		{
			troopsInfo[i].LoadFromXml(doc.DocumentElement);
		}
	}
}
