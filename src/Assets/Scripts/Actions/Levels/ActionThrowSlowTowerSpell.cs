/*
 * Arms a slow spell for the next touch. The touch is raycast from the main camera against
 * layerMask, and a hit whose Damageable is in ArmyType.Wizard gets a SlowDown applied, is selected
 * for a time and costs entityCost.cost. Any hit, wizard or not, ends the spell by unregistering
 * the handler and deactivating the button, while a touch that hits nothing leaves it armed.
 */
using UnityEngine;

public class ActionThrowSlowTowerSpell : IAction
{
    protected SceneTouchManager stm;
    protected ResourceManager resourceManager;
    public LayerMask layerMask;
    public UIOneClickButton button;
    public EntityCost entityCost;

    public override void Act(GameObject agent)
    {
        RegisterEvent(true);
    }

    void OnEnable()
    {
        stm = GameObject.FindGameObjectWithTag("SceneTouchManager").GetComponent<SceneTouchManager>();
        resourceManager = ResourceManager.GetResourceManager();
    }

    void OnMouseDownOverPoint(GameObject go)
    {
        int layerIntMask = layerMask.value;

        RaycastHit hit;
        // The two-argument Vector3 gives z 0, so only the screen x and y of the touch are used.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y));
        Debug.DrawRay(ray.origin, ray.direction * 10, Color.red, 5);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerIntMask))
        {
            // Every collider on layerMask needs a Damageable, because the result of GetComponent
            // is used directly.
            if (hit.collider.GetComponent<Damageable>().entityArmy == ArmyType.Wizard)
            {
                hit.collider.gameObject.AddComponent<SlowDown>().ApplyEffect(hit.collider.gameObject);
                Selectable checkSelectable = hit.collider.gameObject.GetComponent<Selectable>();
                if (checkSelectable != null)
                {
                    checkSelectable.SelectMeForTime();
                }
                else
                {
                    Debug.LogError("Al objetivo no se le ha añadido el componente selectable");
                }

                // The cost is charged only when a wizard-army target was slowed.
                resourceManager.ChangeResources(0, -(int)entityCost.cost);
            }

            RegisterEvent(false);
            this.button.DeactivateButton();
        }
    }

    public void RegisterEvent(bool register)
    {
        if (register)
        {
            stm.touchListeners += OnMouseDownOverPoint;
        }
        else
        {
            stm.touchListeners -= OnMouseDownOverPoint;
        }
    }
}
