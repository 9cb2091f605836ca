/*
 * Raises the health of the tower's child Damageable by healthIncrement, then has its child
 * DamageMonetizer refresh its stretches.
 */
using UnityEngine;

public class TowerUpdater : MonoBehaviour
{
    public float healthIncrement = 10f;

    public void UpdateTower(Tower tower)
    {
        if (tower == null)
        {
            return;
        }
        // Both components must exist under the tower.
        Damageable damageable = tower.GetComponentInChildren<Damageable>();
        damageable.health += healthIncrement;

        DamageMonetizer damageMonetizer = tower.GetComponentInChildren<DamageMonetizer>();
        damageMonetizer.UpdateStretchs();
    }
}
