/*
 * Raises each given defense's defensePercentage by amount, changing the passed objects in place.
 */
using UnityEngine;

public class DefensesUpdater : MonoBehaviour {
    public float amount = 1;

    public void UpdateDefenses(DamageDefense[] defenses) {
        foreach (DamageDefense damageDefense in defenses) {
            damageDefense.defensePercentage += amount;
        }
    }
}
