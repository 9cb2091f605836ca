using UnityEngine;

public class DamageForTime : MonoBehaviour
{
    public Damage[] damages = new Damage[1];
    public float time;                   // Time the damage will be dealt for
    protected float nextHit;             // How long before we next allow damage
    public float rate;                   // How often should the player be hurt?
    protected Damageable damageable;

    /// <summary>
    /// The damageable must be on this same object. Without one, this component and its damages are
    /// removed at once.
    /// </summary>
    void Start()
    {
        nextHit = Time.time;    // Set the time to now, so the player can be damaged instantly
        damageable = gameObject.GetComponent<Damageable>();
        if (damageable == null)
        {
            StopDamaging();
            return;
        }
        damageable.listeners += OnEntityDeath;
    }

    // Update is called once per frame
    void Update()
    {
        // Check if the time we wait before we can next take Damage has elapsed
        if (Time.time > nextHit)
        {
            // The comparison is strict, so the first hit lands the frame after Start. With rate
            // 0.5 and time 3, that gives about six hits.
            DealDamage();
            // Set the next time damage is allowed to occur
            nextHit = Time.time + rate;
        }

        // IF it's time to stop, remove this script so all continuous damage ceases
        time -= Time.deltaTime;
        if (time <= 0)
        {
            StopDamaging();
        }
    }

    /// <summary>
    /// Destroys the Damage components in damages along with itself.
    /// </summary>
    void StopDamaging()
    {
        for (int i = 0; i < damages.Length; i++)
        {
            Destroy(damages[i]);
        }
        Destroy(this);
    }

    void DealDamage()
    {
        if (damageable == null)
        {
            return;
        }
        damageable.ReceiveDamage(damages);
    }

    void OnEntityDeath(Damageable _damageable)
    {
        StopDamaging();
    }

    /// <summary>
    /// Unhooking here covers both the timeout and the death path.
    /// </summary>
    void OnDestroy()
    {
        if (damageable != null)
        {
            damageable.listeners -= OnEntityDeath;
        }
    }
}
