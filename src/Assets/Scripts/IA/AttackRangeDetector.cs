/*
 * Locks a single Enemy as the attacker's target when it enters this trigger, and subscribes to
 * that enemy's death notification. The target is released when it leaves the trigger, or when this
 * component is disabled or destroyed. When the target dies, the collider is switched off for one
 * physics step so that enemies already inside can be picked up again.
 */
using System.Collections;
using UnityEngine;

public class AttackRangeDetector : MonoBehaviour
{
    public Attacker attacker;
    public Collider target;
    protected Damageable damageableTarget;

    void OnTriggerEnter(Collider other)
    {
        AttachToEnemyInCollider(other);
    }

    /// <summary>
    /// Detach runs first so that the death listener on any previous target is removed before the
    /// new one is subscribed. Colliders without an Enemy component are ignored.
    /// </summary>
    void AttachToEnemyInCollider(Collider other)
    {
        Enemy enemy = other.GetComponent<Enemy>();

        if (enemy != null)
        {
            Detach();
            target = other;
            damageableTarget = enemy.damageable;
            attacker.target = damageableTarget;
            damageableTarget.listeners += OnEntityDead;
        }
    }

    /// <summary>
    /// A target is picked here only while none is held, so an enemy already standing inside is
    /// taken once the previous target is released.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (target != null)
        {
            return;
        }

        AttachToEnemyInCollider(other);
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider == target)
        {
            Detach();
            attacker.target = null;
        }
    }

    void OnDisable()
    {
        Detach();
    }

    void OnDestroy()
    {
        Detach();
    }

    void Detach()
    {
        if (damageableTarget != null)
        {
            damageableTarget.listeners -= OnEntityDead;
        }
        target = null;
    }

    void OnEntityDead(Damageable damageable)
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(ResetCollider());
        }
    }

    IEnumerator ResetCollider()
    {
        // Switching the trigger off and back on after a fixed step lets overlapping enemies be
        // detected again; target is cleared so that OnTriggerStay may attach too.
        collider.enabled = false;
        target = null;
        yield return new WaitForFixedUpdate();
        collider.enabled = true;
    }
}
