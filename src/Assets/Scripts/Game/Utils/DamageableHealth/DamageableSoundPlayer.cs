/*
 * Plays a random hit clip whenever its Damageable reports damage and a death clip when it dies. It
 * subscribes on enable and unsubscribes on disable.
 */
using UnityEngine;

[RequireComponent(typeof(Damageable))]
public class DamageableSoundPlayer : MonoBehaviour 
{
    public AudioClip[] hitAudioSources;
    public AudioClip deathAudioSource;
    protected Damageable damageable;
    public float damageThreshold = 10f;

    void OnEnable()
    {
        if (damageable == null)
        {
            damageable = GetComponent<Damageable>();
        }
        // Paired with the removal in OnDisable, so re-enabling doesn't double the callbacks.
        damageable.listeners += OnEntityDeath;
        damageable.listenersDamage += OnEntityHit;
    }

    void OnDisable()
    {
        if (damageable != null)
        {
            damageable.listeners -= OnEntityDeath;
            damageable.listenersDamage -= OnEntityHit;
        }
    }

    void OnEntityDeath(Damageable entity)
    {
        if (deathAudioSource != null)
        {
            GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().PlayFXAtPoint(deathAudioSource, transform.position);
        }
    }

    void OnEntityHit(Damageable damaged, float amount)
    {
        if (hitAudioSources.Length > 0)
        {
            // The integer upper bound is exclusive, so the index spans every clip from 0 to Length
            // - 1.
            int random = UnityEngine.Random.Range(0, hitAudioSources.Length);
            GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().PlayFXAtPoint(hitAudioSources[random], transform.position);
        }
    }
}
