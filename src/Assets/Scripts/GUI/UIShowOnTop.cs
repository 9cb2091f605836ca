/*
 * On enable or request, lifts the object to the top of the highest non-particle renderer bound in
 * its root hierarchy, plus additionalOffset.
 */
using UnityEngine;

public class UIShowOnTop : MonoBehaviour
{
    public float additionalOffset = 0f;
    protected bool isApplied = false;

    void OnEnable()
    {
        Reposition();
    }

    public void Reposition()
    {
        // Removes the last offset first so repeated calls do not stack it; the object's own y also
        // enters the max, so it never ends lower than before.
        if(isApplied)
        {
            Vector3 po = transform.position;
            po.y -= additionalOffset;

            transform.position = po;
        }
        Vector3 p = transform.position;
        Transform t = transform.root;
        
        var renderers = t.GetComponentsInChildren<Renderer>();
        for(int i = 0; i < renderers.Length; ++i)
        {
            if (renderers[i] is ParticleSystemRenderer)
                continue;
            p.y = Mathf.Max(renderers[i].bounds.max.y, p.y);
        }
        p.y += additionalOffset;
        transform.position = p;
        isApplied = true;
    }
}
