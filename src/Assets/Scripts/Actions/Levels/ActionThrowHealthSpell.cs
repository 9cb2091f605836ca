/*
 * Arms a health spell. Act adds OnMouseDownOverPoint to the touch listeners, and the next touch
 * spawns the health sphere prefab at the last NGUI hit point, deducts entityCost.cost, unregisters
 * the handler and deactivates the button. WaitToDestroySphere then removes the sphere at the end
 * of that frame.
 */
using UnityEngine;
using System.Collections;

public class ActionThrowHealthSpell : IAction
{
    protected SceneTouchManager stm;
    protected ResourceManager resourceManager;
    public GameObject prefabHealthSphere;
    public UIOneClickButton button;
    public EntityCost entityCost;

    void OnEnable()
    {
        stm = GameObject.FindGameObjectWithTag("SceneTouchManager").GetComponent<SceneTouchManager>();
        resourceManager = ResourceManager.GetResourceManager();
    }

    public override void Act(GameObject agent)
    {
        RegisterEvent(true);
    }

    void OnMouseDownOverPoint(GameObject go)
    {
        GameObject healthSphere = GameObjectUtils.Instantiate(prefabHealthSphere, true, null);
        Vector3 posit = UICamera.lastHit.point;
        healthSphere.transform.position = new Vector3(posit.x, posit.y, posit.z);
        resourceManager.ChangeResources(0, -(int)entityCost.cost);
        RegisterEvent(false);
        button.DeactivateButton();
        StartCoroutine(WaitToDestroySphere(healthSphere));
    }

    public void RegisterEvent(bool register)
    {
        if (register)
        {
            stm.touchListeners += OnMouseDownOverPoint;
        }
        else
        {
            // Removing a handler that is not subscribed leaves the delegate unchanged.
            stm.touchListeners -= OnMouseDownOverPoint;
        }
    }

    /// <summary>
    /// Waits for the end of the current frame before destroying the sphere, so it exists for the
    /// rest of that frame.
    /// </summary>
    public IEnumerator WaitToDestroySphere(GameObject healthSphere)
    {
        yield return new WaitForEndOfFrame();

        Destroy(healthSphere);
    }
}
