/*
 * Requests a purchase of sku through ApiBilling, passing consumable as text.
 */
using UnityEngine;

public class ActionBuyLevels : IAction
{
	public string sku;
	public bool consumable;

	public override void Act(GameObject agent)
	{
		ApiBilling.PurchaseProduct(this.sku, this.consumable.ToString());
	}
}
