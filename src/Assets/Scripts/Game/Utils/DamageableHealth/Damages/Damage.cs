using UnityEngine;

public class Damage : MonoBehaviour 
{
    public DamageType type;
    public DamageSubType subType;
    public float amount;
    public ArmyType armyType;

    // Applies the damage to the damageable, this function can be overriden to apply things other than damage to the damageable like poison
    public virtual float ApplyDamage(Damageable damageable)
    {
        return amount;
    }

    /// <summary>
    /// Amount before any side effects. DamageDefense takes its percentage from this value.
    /// </summary>
    public virtual float GetRawDamage()
    {
        return amount;
    }

}
