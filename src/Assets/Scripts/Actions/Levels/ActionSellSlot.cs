using UnityEngine;

/// <summary>
/// This action is responsible of sell a slot and reimburses some money to the player
/// </summary>
public class ActionSellSlot : IAction 
{

    /// <summary>
    /// Backing field for slotSellPrice. Writing it directly skips the label refresh.
    /// </summary>
    public float mSlotSellPrice;

    /// <summary>
    /// Gets or sets the sell price of the slot
    /// </summary>
    /// <value>The slot sell price.</value>
    public float slotSellPrice
    {
        get { return mSlotSellPrice; }
        set 
        {
            mSlotSellPrice = value;

            // The label is optional; the price is stored either way.
            if (labelPrice != null)
            {
                this.labelPrice.text = this.slotSellPrice.ToString();
            }
        }
    }

    protected AdminTroopsPanel guiAdminTroopMenu;

    /// <summary>
    /// The gameObject containing the soldier Type.
    /// Usually will be an UISlot
    /// </summary>
    public GameObject slotGameObject;

    /// <summary>
    /// The id of the slot to sell
    /// </summary>
    public int idSlot;

    /// <summary>
    /// The label where the number of gold
    /// you will get if you sell this slot will be displayed
    /// </summary>
    public UILabel labelPrice;

    protected TypeTroop mTypeTroop;
    protected TroopManager troopManager;

    /// <summary>
    /// Type of the soldier that will be sold 
    /// </summary>
    public TypeTroop typeTroop
    {
        get 
        {
            return mTypeTroop;
        }
        set {
            mTypeTroop = value;

            // With no label, or before OnEnable has found the TroopManager, the type is stored but
            // the price is left unchanged.
            if (labelPrice != null && troopManager != null)
            {
                slotSellPrice = troopManager.GetTroopDataSummary (mTypeTroop).sellCost;
            }
        }
    }

    void OnEnable()
    {
		GameObject go = GameObject.FindGameObjectWithTag("UIAdminTroops");
		guiAdminTroopMenu = go.GetComponent<AdminTroopsPanel>();
        troopManager = GameObject.FindGameObjectWithTag ("TroopManager").GetComponent<TroopManager> ();
        // Self-assignment reruns the setter now that troopManager is set, so a type assigned
        // earlier gets its sell price.
        typeTroop = typeTroop;
    }

    public override void Act(GameObject agent)
    {
        // Sell soldiers
        ResourceManager resourceManager = ResourceManager.GetResourceManager();
        // The price is truncated when credited, e.g. 12.9 becomes 12.
        resourceManager.ChangeResources((int)slotSellPrice, 0);

        // Create empty slot
        GameObject emptyButton = guiAdminTroopMenu.emptyButton;
        // The empty slot takes the sold slot's parent, position and rotation, but keeps the
        // prefab's own scale.
        GameObject emptyButtonInstance = GameObjectUtils.Instantiate(emptyButton, true, slotGameObject.transform.parent.transform);
        emptyButtonInstance.transform.localPosition = new Vector3(slotGameObject.transform.localPosition.x, slotGameObject.transform.localPosition.y, slotGameObject.transform.localPosition.z);
        emptyButtonInstance.transform.localScale = emptyButton.transform.localScale;
        emptyButtonInstance.transform.localRotation = slotGameObject.transform.localRotation;

        // Sell slot
        guiAdminTroopMenu.barrackSelected.SellTroopInSlot(idSlot);

        // The slot object is destroyed last, because its transform is read above.
        Destroy(slotGameObject);
    }
}
