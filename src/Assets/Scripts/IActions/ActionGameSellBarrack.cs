/*
 * Sells the barrack shown in the menu. It refunds the sell price from its SummaryBarrack and
 * places an empty ground slot prefab at its position with a copy of its allowed barrack types. It
 * then deselects the barrack and hides it.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionGameSellBarrack : IAction
{

    #region - Public Properties -

    public GameObject emptyBarrackPrefab;
    public UIBarrackMenu parentBarrackMenu;

    #endregion

    #region - Inherited methods -

    public override void Act(GameObject agent)
    {
        if (parentBarrackMenu.barrack == null)
        {
            return;
        }

        Barrack barrack = parentBarrackMenu.barrack;
		SummaryBarrack barrackSummary = new SummaryBarrack(barrack);

		ResourceManager resurceManager = ResourceManager.GetResourceManager();
		resurceManager.ChangeResources(barrackSummary.sellCost, 0f);

		GameObject go = GameObjectUtils.Instantiate(emptyBarrackPrefab, true, null);
        go.transform.position = barrack.transform.position;

        EmptyGroundSlot emptyGroundSlot = go.GetComponent<EmptyGroundSlot>();
        // Clone gives the slot its own array, so later changes to one do not show in the other.
        emptyGroundSlot.barrackTypesAvailable = (TypeBarrack[])barrack.barracksAvailable.Clone();

        barrack.gameObject.GetComponent<Selectable>().UnSelectMe();
        barrack.HideBarrack();
    }

	#endregion
}
