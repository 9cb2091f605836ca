/*
 * Opens a two-leaf door when its damageable dies, when its optional openness damageable dies, or
 * when a linked hit switch fires. A permanent open kills both damageables and removes the door's
 * colliders.
 */
using UnityEngine;

public class Door : MonoBehaviour 
{
    public Damageable damageable;
    public Collider damageableCollider;
    public Collider movementCollider;
    public Animation leftDoorAnimation;
    public Animation rightDoorAnimation;
    public HitSwitch hitSwitch;
    public Damageable opennessDamageable;
    protected bool mIsOpen;

    protected bool isOpen
    {
        get
        {
            return mIsOpen;
        }
    }

    void Start()
    {
        damageable.listeners += OnEntityDeath;
        if (opennessDamageable != null)
        {
            opennessDamageable.listeners += OnEntityDeath;
        }
        if (hitSwitch != null)
        {
            hitSwitch.triggerListeners += OnSwitchTriggered;
        }
    }


    void OnEntityDeath(Damageable damageable)
    {
        Open();
    }

    public void Open(bool forever = true)
    {
        // mIsOpen is set before ForceDead runs, so the death callbacks that re-enter Open return
        // here at once.
        if (isOpen)
        {
            return;
        }

        mIsOpen = true;
        leftDoorAnimation.Play();
        rightDoorAnimation.Play();
        if (forever)
        {
            damageable.ForceDead();
            if (opennessDamageable != null)
            {
                opennessDamageable.ForceDead();
            }
            Destroy(damageableCollider);
            Destroy(movementCollider);
        }
    }

    public void OnSwitchTriggered(HitSwitch triggeredSwitch, bool isOn)
    {
        // Unsubscribing means the switch opens the door only once; the camera then moves to the
        // door.
        hitSwitch.triggerListeners -= OnSwitchTriggered;
        Open();
        MovementCamera camera = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<MovementCamera>();
        camera.MoveCameraToPoint(transform.position, 30f);
    }
}
