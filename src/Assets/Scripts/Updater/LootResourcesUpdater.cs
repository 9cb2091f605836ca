/*
 * When the skill is unlocked, adds money and energy bonuses read from XML to the loot component
 * and sets its target enemy type. Otherwise the component removes itself. Data loads once per
 * component, through the shared skill cache.
 */
using System.Globalization;
using UnityEngine;

public class LootResourcesUpdater : SkillUpdater {
	
	public LootResources lootResources;
	
	protected float amountMoney;
	
	protected float amountEnergy;
	
	protected EnemyType targetEnemyType;
	
	protected bool dataLoaded = false;
	
	protected bool isEnabled = false;
	
	void Start() {
		LoadData();
		if (isEnabled) {
			lootResources.amountMoney += amountMoney;
			lootResources.amountEnergy += amountEnergy;
			lootResources.targetEnemyType = targetEnemyType;
		} else {
			Destroy(this);
		}
	}
	
	protected void LoadData() {
		
		if (dataLoaded) {
			return;
		}
		dataLoaded = true;
		if (IsEnabled()) {
			isEnabled = true;
			System.Xml.XmlElement xml = LoadSkillDataXml();
			// A missing entry leaves money and energy at zero and the enemy type at its default
			// value, which Start still writes back.
			if (xml == null) {
				return;
			}
			string val = xml.GetAttribute("money");
			if (!string.IsNullOrEmpty(val)) {
				amountMoney = float.Parse(val, CultureInfo.InvariantCulture);
			}
			
			val = xml.GetAttribute("energy");
			if (!string.IsNullOrEmpty(val)) {
				amountEnergy = float.Parse(val, CultureInfo.InvariantCulture);
			}
			
			val = xml.GetAttribute("targetType");
			if (!string.IsNullOrEmpty(val)) {
				// Enum.Parse matches the name case-sensitively and throws on a name the enum
				// lacks.
				targetEnemyType = (EnemyType)System.Enum.Parse(typeof(EnemyType), val);
			} else {
				// Without the attribute, the current type is kept, because Start writes this value
				// back.
				targetEnemyType = lootResources.targetEnemyType;
			}
		}
	}
}
