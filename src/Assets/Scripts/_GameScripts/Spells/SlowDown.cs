/*
 * Slows a target by scaling several values by slowPercentage. It multiplies a SteeringAgent's
 * maxSpeed and weapon animation speeds, and divides ConditionWaitForSeconds durations and weapon
 * rates. The objects changed are stored when the effect is applied, so ResetEffectInternal applies
 * the inverse to those same objects.
 */
using UnityEngine;

public class SlowDown : ISpell
{
    protected Weapon[] weapons;
    protected ConditionWaitForSeconds[] waitConditions;
    protected KinematicAgent movementAgent;
    public float slowPercentage = 0.5f;

    public override void CopyValuesFrom(ISpell spell)
    {
        base.CopyValuesFrom(spell);
        SlowDown slowDown = spell as SlowDown;
        if (slowDown != null)
        {
            slowPercentage = slowDown.slowPercentage;
        }
    }
    protected override void ApplyEffectInternal(GameObject target)
    {
        // The lower bound prevents division by zero. For example, 0.5 halves maxSpeed and doubles
        // both secondsToWait and rate.
        slowPercentage = Mathf.Max(slowPercentage, 0.001f);
        if (target.transform.parent != null)
        {
            // The agent is looked up from the target's parent, so a target with no parent keeps
            // its speed.
            movementAgent = target.transform.parent.GetComponentInChildren<SteeringAgent>();
        }
        if (movementAgent != null)
        {
            movementAgent.maxSpeed *= slowPercentage;
        }

        waitConditions = target.transform.GetComponentsInChildren<ConditionWaitForSeconds>();
        if (waitConditions != null)
        {
            for (int i = 0; i < waitConditions.Length; ++i)
            {
                waitConditions[i].secondsToWait /= slowPercentage;
            }
        }

        // Weapons are searched on this component's own object first, and under the target's parent
        // only when none are found there.
        weapons = GetComponentsInChildren<Weapon>();
        if ( (weapons == null || weapons.Length == 0) && target.transform.parent != null)
        {
            weapons = target.transform.parent.GetComponentsInChildren<Weapon>();
        }

        Weapon weapon = null;
        for (int i = 0; i < weapons.Length; ++i)
        {
            weapon = weapons[i];
            weapon.rate /= slowPercentage;
            if (weapon.clipAnimation != null && weapon.animationWeapon != null)
            {
                weapon.animationWeapon[weapon.clipAnimation.name].speed *= slowPercentage;
            }
            
        }
    }

    /// <summary>
    /// The inverse uses the current slowPercentage, so values return exactly only if it has not
    /// changed since the effect was applied.
    /// </summary>
    protected override void ResetEffectInternal()
    {
        if (movementAgent != null)
        {
            movementAgent.maxSpeed /= slowPercentage;
        }

        if (waitConditions != null)
        {
            for (int i = 0; i < waitConditions.Length; ++i)
            {
                waitConditions[i].secondsToWait *= slowPercentage;
            }
        }
        Weapon weapon = null;
        if (weapons != null)
        {
            for (int i = 0; i < weapons.Length; ++i)
            {
                weapon = weapons[i];
                weapon.rate *= slowPercentage;
                if (weapon.clipAnimation != null && weapon.animationWeapon)
                {
                    weapon.animationWeapon[weapon.clipAnimation.name].speed /= slowPercentage;
                }
            }
        }
    }
}
