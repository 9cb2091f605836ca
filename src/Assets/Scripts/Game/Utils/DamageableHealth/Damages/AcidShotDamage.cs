/*
 * Damage that also leaves a timed copy of itself on the target.
 */
using UnityEngine;

public class AcidShotDamage : Damage
{
    public float time = 3f;
    public float rate = 0.5f;

    public override float ApplyDamage(Damageable damageable)
    {
        // Adds a DamageForTime plus a cloned Damage component with the same amount, army and
        // types, which repeats every rate seconds for time seconds. The immediate amount is still
        // returned.
        DamageForTime damager = damageable.gameObject.AddComponent<DamageForTime>();
        damager.damages = new Damage[1];
        Damage damage = damageable.gameObject.AddComponent<Damage>();
        damage.amount = amount;
        damage.armyType = armyType;
        damage.type = type;
        damage.subType = subType;
        damager.time = time;
        damager.rate = rate;
        damager.damages[0] = damage;
        return base.ApplyDamage(damageable);
    }
}
