/*
 * Base component for timed effects placed on a game object. AttachEffect reuses a component of the
 * same concrete type on the target, or adds one and copies the template's values into it.
 * ApplyEffect runs ApplyEffectInternal once, and further calls do nothing until ResetEffect undoes
 * it through ResetEffectInternal. Update advances timePassed and, once timeOfEffect is passed,
 * resets the effect and removes the component. Disabling resets the effect, and destroying removes
 * the attached visual object.
 */
using UnityEngine;

public class ISpell : MonoBehaviour
{
    /// <summary>
    /// A negative value stops the countdown, so the effect lasts until it is reset or removed some
    /// other way.
    /// </summary>
    public float timeOfEffect = 30f;
    protected float timePassed;

    protected bool effectApplied;

    public bool playOnEnable;

    public GameObject objectToAttach;
    protected GameObject attachedObject;

    public float timeLeft
    {
        get { return timeOfEffect - timePassed; }
    }

    void OnEnable()
    {
        if (playOnEnable)
        {
            ApplyEffect(transform.gameObject);
        }
    }

    void OnDestroy()
    {
        if (attachedObject != null)
        {
            Destroy(attachedObject);
        }
    }

    public static ISpell AttachEffectInstantiate(GameObject spellPrefab, GameObject target, bool resetIfFound = true)
    {
        if (spellPrefab == null)
        {
            return null;
        }

        // When the target already has the effect and resetIfFound is false, the existing component
        // is returned as it is.
        ISpell component = AttachEffect(spellPrefab.GetComponent<ISpell>(), target, resetIfFound);

        if (component == null)
        {
            return null;
        }

        // The prefab copy is parented to the target only when the component has no visual yet, so
        // repeated casts do not stack visuals.
        if (component.attachedObject == null)
        {
            component.attachedObject = GameObjectUtils.Instantiate(spellPrefab, true, target.transform);
            component.attachedObject.transform.localPosition = Vector3.zero;
        }

        return component;
    }

    public static ISpell AttachEffect(ISpell spellTemplate, GameObject target, bool resetIfFound = true)
    {
        // Matching uses the template's concrete type, so a SlowDown template finds or adds a
        // SlowDown, not any ISpell.
        ISpell component = target.GetComponent(spellTemplate.GetType()) as ISpell;
        if (component == null)
        {
            component = target.AddComponent(spellTemplate.GetType()) as ISpell;
            component.CopyValuesFrom(spellTemplate);
        }
        else if (resetIfFound)
        {
            // Restart zeroes the timer. ResetEffect undoes the applied effect and clears
            // effectApplied, so the next ApplyEffect applies it again.
            component.Restart();
            component.ResetEffect();
        }

        return component;
    }

    public virtual void CopyValuesFrom(ISpell spell)
    {
        timeOfEffect = spell.timeOfEffect;
    }

    public virtual void ApplyEffect(GameObject target)
    {
        if (effectApplied)
        {
            return;
        }
        ApplyEffectInternal(target);
        effectApplied = true;
    }

    protected virtual void ApplyEffectInternal(GameObject target){}

    public virtual void ResetEffect()
    {
        // Returning when nothing was applied stops the effect from being undone twice, for example
        // on OnDisable after the timer has expired.
        if (!effectApplied)
        {
            return;
        }
        // The visual is replaced with a fresh instance of objectToAttach, parented to this object.
        if (objectToAttach != null)
        {
            if (attachedObject != null)
            {
                Destroy(attachedObject);
            }
            attachedObject = GameObjectUtils.Instantiate(objectToAttach, true, transform);
        }
        ResetEffectInternal();
        effectApplied = false;
    }

    protected virtual void ResetEffectInternal(){}

    public virtual void Restart()
    {
        timePassed = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (timeOfEffect < 0f)
        {
            return;
        }
        timePassed += Time.deltaTime;
        // For example, with timeOfEffect 30 the effect is reset and the component removed on the
        // first frame after 30 seconds.
        if (timePassed > timeOfEffect)
        {
            ResetEffect();
            Destroy(this);
        }
    }

    protected virtual void OnDisable()
    {
        ResetEffect();
    }
}
