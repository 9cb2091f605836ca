/*
 * When SkillUpdater reports the skill enabled, reads time, rate and amount from the skill's XML
 * element. It then appends an AcidShotDamage with those values as a new last entry in the weapon's
 * damages array. When the skill is disabled, the component destroys itself at Start.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

public class AcidShotUpdater : SkillUpdater {
    public Weapon weapon;

    protected float amountTime;
    protected float rate;
    protected float amountDamage;

    /// <summary>
    /// Makes LoadData run once even if called again.
    /// </summary>
    protected bool dataLoaded;
    protected bool isEnabled;

    void Start() {
        LoadData();
        if (isEnabled) {
            int lenght = weapon.damages.Length;
            Damage[] oldDamages = new Damage[lenght];
            // The damages array is copied aside, then rebuilt one slot longer, and the last slot
            // takes the new damage.
            System.Array.Copy(weapon.damages, oldDamages, lenght);
            weapon.damages = new Damage[lenght + 1];
            System.Array.Copy(oldDamages, weapon.damages, lenght);

            AcidShotDamage acidShotDamage = weapon.gameObject.AddComponent<AcidShotDamage>();
            weapon.damages[lenght] = acidShotDamage;
            acidShotDamage.time = amountTime;
            acidShotDamage.rate = rate;
            acidShotDamage.amount = amountDamage;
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
            isEnabled = true;
            XmlElement xmlElement = LoadSkillDataXml();
            // With no XML element the skill stays enabled, so an acid damage with zero time, rate
            // and amount is still added.
            if (xmlElement == null) return;

            string value = xmlElement.GetAttribute("time");
            // A missing attribute leaves its field at 0.
            if (value != null && value != "") {
                // Parsed with the invariant culture so "1.5" reads the same on any device locale;
                // malformed text throws.
                amountTime = float.Parse(value, CultureInfo.InvariantCulture);
            }

            value = xmlElement.GetAttribute("rate");
            if (value != null && value != "")
            {
                rate = float.Parse(value, CultureInfo.InvariantCulture);
            }

            value = xmlElement.GetAttribute("amount");
            if (value != null && value != "")
            {
                amountDamage = float.Parse(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
