/*
 * Reduces incoming damage by a percentage of its raw amount.
 */
using UnityEngine;

public class DamageDefense : MonoBehaviour 
{
    public DamageType defenseType;
    public float defensePercentage;

    public virtual float SubstractedDamage(Damage damage, Damageable damageable)
    {
        // Applies to its own damage type or to every type when set to Everything. A 25 defense
        // against 40 raw damage removes 10; other types remove nothing.
        if (damage.type == defenseType || defenseType==DamageType.Everything)
        {
            float percentage = 0.01f * defensePercentage;
            return percentage * damage.GetRawDamage();
        }
        return 0f;
    }
}
