/*
 * Holds an entity's health and army, turns damage lists into health loss, and announces hits and
 * death through three delegate lists. ReceiveDamage sums damage through CalculateDamage, clamps
 * health, notifies damage listeners, then either kills or caps health. ForceDead runs once,
 * notifies death listeners and, if set to, destroys the object at the end of the frame, optionally
 * spawning a replacement.
 */
using UnityEngine;
using System.Collections;

public class Damageable : MonoBehaviour
{
    public EntityDeath listeners;
    public EntityDamaged listenersDamage;
    public EntityDamagedWithHit listenersDamageWithHit;

    public float health = 100;               // The character's health
    public float mInitialHealth = 100;
    public bool isDead;
    public bool destroyOnDeath = true;
    public bool friendlyFire;   // Check if a troop can damage another troop from their same army
    public ArmyType entityArmy = ArmyType.Wizard;
    public GameObject entityToReplaceOnDeath;
    protected TroopManager troopManager;
    protected AudioManager audioManager;
    public AudioClip audioDead;
    public bool isPriorityTarget;
    public DamageDefense[] damageDefenses = new DamageDefense[0];

    /// <summary>
    /// A cached reciprocal of initialHealth; 0.01 matches the default 100.
    /// </summary>
    protected float invInitialHealth = 0.01f;

    public float initialHealth
    {
        get
        {
            return mInitialHealth;
        }
        set
        {
            mInitialHealth = value;
            // Zero would divide by zero, so the reciprocal falls back to 1.
            if (mInitialHealth != 0)
            {
                invInitialHealth = 1f / mInitialHealth;
            }
            else
            {
                invInitialHealth = 1f;
            }
        }
    }

    void OnEnable()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        // Set the health to the max at the start
        health = mInitialHealth;
        initialHealth = mInitialHealth;
        // Each enable restores full health; an entity with zero or less initial health starts
        // dead.
        isDead = health <= 0f;

        GameObject managerObject = GameObject.FindGameObjectWithTag("TroopManager");
        if (managerObject != null)
        {
            troopManager = managerObject.GetComponent<TroopManager>();
        }
    }

    public float ReceiveDamage(Damage[] damages)
    {
        // Dead entities take no damage and fire no listeners.
        if (isDead)
        {
            return 0f;
        }
        float totalDamage = CalculateDamage(damages);
        health -= totalDamage;
        // Health 30 taking 50 becomes 0 and dies. A negative total heals instead: health 90 taking
        // -20 reaches 110 and is then capped to 100.
        health = Mathf.Max(0, health);
        // Listeners run before the death or the cap, so they see health already clamped at 0 but
        // not yet capped.
        if (listenersDamage != null)
        {
            listenersDamage(this, totalDamage);
        }
        if (health <= 0f)
        {
            ForceDead();
        }
        else if (health > initialHealth)
        {
            health = initialHealth;
        }
        return totalDamage;
    }

    public void ForceDead()
    {
        if (isDead)
        {
            return;
        }
        // Set before listeners run so re-entrant calls from them return early.
        isDead = true;
        health = 0;
        if (audioDead != null)
        {
            audioManager.PlayFXAtPoint(audioDead, transform.position);
        }
        if (listeners != null)
        {
            listeners(this);
        }
        if (destroyOnDeath)
        {
            StartCoroutine(DestroyDelayed());
        }
    }

    IEnumerator DestroyDelayed()
    {
        // Waiting lets the rest of this frame's code still use the object before it is destroyed.
        yield return new WaitForEndOfFrame();
        if (entityToReplaceOnDeath != null)
        {
            GameObject replacement = GameObjectUtils.Instantiate(entityToReplaceOnDeath, false, null);
            replacement.transform.position = transform.position;
            replacement.transform.rotation = transform.rotation;
            replacement.transform.localScale = transform.localScale;
        }
        Destroy(gameObject);
    }

    public float ReceiveDamageWithHit(Damage[] damages, Vector3 hitPosition, Vector3 hitNormal)
    {
        float totalDamage = ReceiveDamage(damages);
        // Only positive totals reach the hit listeners; blocked or healing hits don't.
        if (totalDamage > 0 && listenersDamageWithHit != null)
        {
            listenersDamageWithHit(this, totalDamage, hitPosition, hitNormal);
        }
        return totalDamage;
    }

    protected float CalculateDamage(Damage[] damages)
    {
        float totalDamage = 0f;
        foreach (Damage damage in damages)
        {
            // Same-army damage is skipped unless friendlyFire is on.
            if (!friendlyFire && damage.armyType == entityArmy)
            {
                continue; //if is my army and doesnt have friendlyFire
            }
            // ApplyDamage may also act on the target; acid damage, for example, adds components to
            // it.
            totalDamage += damage.ApplyDamage(this);
            if (damageDefenses.Length > 0)
            {
                foreach (DamageDefense defense in damageDefenses)
                {
                    // Each defense subtracts its share of the raw damage, so 20 damage against a
                    // 25% defense adds 15. Several defenses can push the total below zero, which
                    // ReceiveDamage treats as healing.
                    totalDamage -= defense.SubstractedDamage(damage, this);
                }
            }
        }
        return totalDamage;
    }

    public delegate void EntityDeath(Damageable damaged);
    public delegate void EntityDamaged(Damageable damaged, float amount);
    public delegate void EntityDamagedWithHit(Damageable damaged, float amount, Vector3 hitPosition, Vector3 hitNormal);
}
