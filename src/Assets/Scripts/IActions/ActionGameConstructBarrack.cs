/*
 * Builds the chosen barrack prefab on the menu's ground slot. It charges the prefab's EntityCost,
 * spawns the instance at the slot and turns it toward the nearest graph node. It then gives the
 * instance a copy of the slot's allowed barrack types and destroys the slot.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionGameConstructBarrack : IAction
{

    #region - Public Properties -

    public GameObject barrack;
    public UIBarrackSlotMenu parentBarrackMenuSlot;

    #endregion

    #region - Inherited methods -

    public override void Act(GameObject agent)
    {
        if (barrack == null)
        {
            return;
        }

        ResourceManager resource = ResourceManager.GetResourceManager();

        EntityCost entityCost = barrack.GetComponent<EntityCost>();
        resource.ChangeResources(-entityCost.cost, 0f);

        GameObject go = GameObjectUtils.Instantiate(barrack, true, null);
        go.transform.position = parentBarrackMenuSlot.slot.transform.position;
        go.transform.LookAt(Graph.NodeClosestToPosition(go.transform.position).position);
       
        Barrack barrackGo = go.GetComponent<Barrack>();

        if (barrackGo == null)
        { Destroy(go); }
        else
        {
            barrackGo.barracksAvailable = (TypeBarrack[])parentBarrackMenuSlot.slot.barrackTypesAvailable.Clone();
            barrackGo.Initialize(true);
        }
        go.SetActive(true);
        GameObject.Destroy(parentBarrackMenuSlot.slot.gameObject);
    }

	#endregion
}
