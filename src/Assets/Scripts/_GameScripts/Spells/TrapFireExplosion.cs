/*
 * Counts timeExplosion down and destroys the object at zero or below. Meanwhile, any collider that
 * enters and whose parent has a Troop receives a DamageForTime carrying these damages, this rate
 * and this duration.
 */
using UnityEngine;

public class TrapFireExplosion : MonoBehaviour 
{
    public float duration;
    public Damage[] damage;
    public float rateDamage;
    protected float nextFire;
    public float timeExplosion;


    void Update()
    {
        timeExplosion -= Time.deltaTime;
        if (timeExplosion <= 0)
        {
            DestroyFireTrap();
        }
    }

    
    void OnTriggerEnter(Collider other)
    {
        GameObject ownerObject = other.gameObject;
        if (ownerObject.transform.parent != null && ownerObject.transform.parent.GetComponent<Troop>() != null)
        {
            // Each entry adds another DamageForTime, so a troop that leaves and re-enters gets
            // more than one.
            DamageForTime damageForTime = ownerObject.AddComponent<DamageForTime>();
            damageForTime.damages = damage;
            damageForTime.rate = rateDamage;
            damageForTime.time = duration;
        }
        
    }


    void DestroyFireTrap ()
    {
		Destroy(this.gameObject);
        
    }	
}
