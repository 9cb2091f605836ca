/*
 * When the skill is enabled, adds the percentageDown value read from its XML element to a linked
 * DefenseDownDamage; otherwise the component destroys itself.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

public class DefensesDownUpdater : SkillUpdater {
    public DefenseDownDamage defenseDownDamage;

    protected float percentageDefenseDown;

    protected bool dataLoaded;
    protected bool isEnable;

    void Start() {
        LoadData();
        if (isEnable) {
            // Added rather than assigned, so several updaters on one DefenseDownDamage stack.
            defenseDownDamage.percentageDown += percentageDefenseDown;
        } else {
            Destroy(this);
        }
    }
	

    private void LoadData() {
        if (dataLoaded) {
            return;
        }
        dataLoaded = true;
        if (IsEnabled()) {
            isEnable = true;
            XmlElement xmlElement = LoadSkillDataXml();
            // Without an XML element, 0 is added.
            if (xmlElement == null) return;
            
            string value = xmlElement.GetAttribute("percentageDown");
            if (value != null && value != "") {
                percentageDefenseDown = float.Parse(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
