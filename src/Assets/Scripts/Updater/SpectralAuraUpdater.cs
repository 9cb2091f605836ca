/*
 * When the skill is unlocked, marks the damageable as a priority target, which target selectors
 * then pick first. If a positive defense amount was loaded, it also attaches a new defense
 * component and appends it to the damageable's defense array. When the skill is locked, the
 * component removes itself.
 */
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

public class SpectralAuraUpdater : SkillUpdater {
	
	public Damageable damageable;
	
	protected float defenseAmount;
	
	/// <summary>
	/// The default stays in place unless the XML names another type.
	/// </summary>
	protected DamageType defenseType = DamageType.Everything;
	
	protected bool dataLoaded = false;
	
	protected bool isEnabled = false;
	
	void Start() {
		LoadData();
		if (isEnabled) {
			damageable.isPriorityTarget = true;
			if (defenseAmount > 0f) {
				DamageDefense defense = damageable.gameObject.AddComponent<DamageDefense>();
				defense.defensePercentage = defenseAmount;
				defense.defenseType = defenseType;
				// Arrays can't grow, so the array is copied into a list, extended, and rebuilt.
				List<DamageDefense> defenses = new List<DamageDefense>(damageable.damageDefenses);
				defenses.Add(defense);
				damageable.damageDefenses = defenses.ToArray();
			}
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
			if (xml == null) {
				return;
			}
			string val = xml.GetAttribute("amount");
			if (!string.IsNullOrEmpty(val)) {
				defenseAmount = float.Parse(val, CultureInfo.InvariantCulture);
			}
			
			val = xml.GetAttribute("defenseType");
			if (!string.IsNullOrEmpty(val)) {
				defenseType = (DamageType)System.Enum.Parse(typeof(DamageType), val);
			}
		}
	}
}
