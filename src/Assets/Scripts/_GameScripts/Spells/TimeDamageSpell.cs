/*
 * Deals damage over time. ApplyEffectInternal stores the target's Damageable, and Update delivers
 * the damage every rate seconds while the effect is applied. The component destroys itself once
 * timeOfEffect is passed. Its own Update takes the place of the base countdown, so expiry here
 * does not call ResetEffect.
 */
using UnityEngine;

public class TimeDamageSpell : ISpell
{
    public Damage damage = new Damage();
    public float rate;
    protected float intervalTime;
    protected Damageable targetDamageable;

    // Use this for initialization
    void Start()
    {
        // Start runs after the first OnEnable, so this only affects later enables.
        playOnEnable = true;
    }

    protected override void ApplyEffectInternal(GameObject target)
    {
        targetDamageable = target.GetComponent<Damageable>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timeOfEffect < 0f)
        {
            return;
        }
        timePassed += Time.deltaTime;
        intervalTime += Time.deltaTime;
        // intervalTime starts at 0, so with rate 1 the hits land at about 1, 2 and 3 seconds.
        if (effectApplied && intervalTime >= rate)
        {
            ApplyDamage();
            intervalTime = 0f;
        }
        if (timePassed > timeOfEffect)
        {
            Destroy(this);
        }
    }

    void ApplyDamage()
    {
        targetDamageable.ReceiveDamage(new Damage[] { damage });
    }

    public override void CopyValuesFrom(ISpell spell)
    {
        base.CopyValuesFrom(spell);
        TimeDamageSpell timeSpell = spell as TimeDamageSpell;
        if (timeSpell != null)
        {
            // Only the amount is copied, into a new Damage, so the instance and the template do
            // not share one Damage object.
            damage = new Damage();
            damage.amount = timeSpell.damage.amount;
            rate = timeSpell.rate;
        }
    }
}
