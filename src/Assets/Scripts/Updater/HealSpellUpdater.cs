/*
 * When the skill is unlocked, adds an amount read from XML to the heal amount of the sibling
 * HealthDamage. When it is locked, the component removes itself.
 */
using System.Globalization;
using UnityEngine;

public class HealSpellUpdater : SkillUpdater {
	
	protected float amount;
	
	protected bool dataLoaded = false;
	
	protected bool isEnable = false;
	
	protected HealthDamage heal;
	
	void Start() {
		heal = GetComponent<HealthDamage>();
		LoadData();
		if (isEnable) {
			heal.amount += amount;
		} else {
			Destroy(this);
		}	
	}
	
	private void LoadData() {
		// The flag makes loading run once per component.
		if (dataLoaded) {
			return;
		}
		dataLoaded = true;
		if (IsEnabled()) {
			isEnable = true;
			System.Xml.XmlElement xml = LoadSkillDataXml();
			// A missing entry leaves the amount at zero, so the heal gains nothing.
			if (xml == null) {
				return;
			}
			string val = xml.GetAttribute("amount");
			if (!string.IsNullOrEmpty(val)) {
				amount = float.Parse(val, CultureInfo.InvariantCulture);
			}
		}
	}
}
