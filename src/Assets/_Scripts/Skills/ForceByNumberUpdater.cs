/*
 * When the skill is enabled, reads damagePerUnit and troopType from its XML element. It applies
 * them to a ForceByNumber in this object's children, adding one to the weapon's object if none
 * exists. When the skill is disabled, the component destroys itself.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

public class ForceByNumberUpdater : SkillUpdater {
    protected ForceByNumber forceByNumber;

    protected float damagePerUnit;
    protected TypeTroop troopType;

    protected bool dataLoaded;
    protected bool isEnabled;

    void Start() {
        LoadData();
        if (isEnabled) {
            if (forceByNumber == null) {
                forceByNumber = GetComponentInChildren<ForceByNumber>();
                if (forceByNumber == null) {
                    // A Weapon must exist in the children; the new ForceByNumber runs Reset on
                    // enable with its default type.
                    Weapon weapon = GetComponentInChildren<Weapon>();
                    forceByNumber = weapon.gameObject.AddComponent<ForceByNumber>();
                }
            }
            // The bonus is set before the type because the troopType setter calls Reset, which
            // recomputes damage with the current increase.
            forceByNumber.damageIncreasePerUnit += damagePerUnit;
            forceByNumber.troopType = troopType;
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
            XmlElement xmlElement = LoadSkillDataXml();
            if (xmlElement == null) return;

            string value = xmlElement.GetAttribute("damagePerUnit");
            if (value != null && value != "") {
                damagePerUnit = float.Parse(value, CultureInfo.InvariantCulture);
            }

            value = xmlElement.GetAttribute("troopType");
            if (value != null && value != "") {
                // The name must match a TypeTroop member exactly; an unknown name throws.
                troopType = (TypeTroop) System.Enum.Parse(typeof(TypeTroop), value); 
            }
        }
    }
}
