/*
 * Drains a Damageable to zero over about timeToDeath seconds. It feeds the target one reused
 * Damage each frame and removes itself when the target dies.
 */
using UnityEngine;

public class DeathPoison : MonoBehaviour
{
    protected float damagePerSecond;
    public Damageable damageable;
    public Damage damage;
    public float timeToDeath = 30f;

    void OnEnable()
    {
        if (damageable == null)
        {
            damageable = GetComponentInChildren<Damageable>();
        }
        damageable.listeners += OnEntityDeath;
        if (damage == null)
        {
            damage = damageable.gameObject.AddComponent<Damage>();
        }
        if (timeToDeath <= 0f)
        {
            timeToDeath = 1f;
        }
        // The rate is fixed from health at enable time: 100 health over 30 seconds gives about
        // 3.33 per second. A zero or negative time falls back to one second.
        damagePerSecond = damageable.health / timeToDeath;
    }

    void Update()
    {
        damage.amount = damagePerSecond * Time.deltaTime;
        // This goes through the target's normal damage calculation, so army filtering and defenses
        // still apply.
        damageable.ReceiveDamage(new Damage[1] { damage });
    }

    void OnEntityDeath(Damageable entity)
    {
        damageable.listeners -= OnEntityDeath;
        Destroy(this);
    }
}
