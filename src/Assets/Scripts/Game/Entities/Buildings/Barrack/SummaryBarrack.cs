/*
 * A plain data view of a barrack. It copies cost and the empty sell price once from the barrack's
 * EntityCost and reads all other values live from the barrack.
 */
using UnityEngine;

public class SummaryBarrack
{
    public float cost;
    protected float sellCostEmpty;
    protected Barrack barrack;

    public SummaryBarrack(Barrack barrack_)
    {
        // A null barrack or a missing EntityCost leaves cost and the empty sell price at zero.
        if (barrack_ == null)
        {
            return;
        }
        barrack = barrack_;
        EntityCost entityCost = barrack.GetComponent<EntityCost>();
        if (entityCost == null)
        {
            return;
        }
        cost = entityCost.cost;
        sellCostEmpty = entityCost.sellPrice;        
    }

    public float sellCost
    {
        get
        {
            // Adds each slot's troop sell price from TroopManager to the empty-building price;
            // slots with no summary add nothing. An empty price of 10 plus two slots at 5 gives
            // 20.
            float sellCost = sellCostEmpty;
            for (int i = 0; i < barrack.troopsInConstruct.Count; i++)
            {
                SummaryTroop dataTroop = TroopManager.Instance.GetTroopDataSummary(barrack.troopsInConstruct[i].typeTroop);
                if (dataTroop != null)
                {
                    sellCost += dataTroop.sellCost;
                }
            }
            return sellCost;
        }
    }

    public TypeBarrack typeBarrack
    {
        get
        {
            return barrack.typeBarrack;
        }
    }

    public int maxPopulation
    {
        get
        {
            return barrack.maxPopulation;
        }
    }

    public string sprite
    {
        get
        {
            return barrack.sprite;
        }
    }
}
