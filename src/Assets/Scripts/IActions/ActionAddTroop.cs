/*
 * Queues one troop of typeTroop in the selected barrack. It finds the first empty construction
 * slot, pays the troop's cost and marks the slot. It then starts construction toward the rally
 * point and rebuilds the admin panel. The panel and troop manager are found by tag in Awake, and
 * LoadTroop can set the type from an existing troop beforehand.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionAddTroop : IAction
{

    #region - Protected properties -
    protected AdminTroopsPanel adminTroopsPanel;

    public TypeTroop typeTroop;

    protected TroopManager troopManager;
    #endregion

	#region - Public fields -

	public GameObject troopConstructionIndicatorPrefab;

	#endregion

	#region - Implementation of monobehavior -

    private void Awake()
	{
        adminTroopsPanel = GameObject.FindGameObjectWithTag("UIAdminTroops").GetComponent<AdminTroopsPanel>();
		troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();
    }

	#endregion

    #region - Inherited methods -

    public override void Act(GameObject agent)
    {
        // Snapshot of the slot types, taken before any slot is changed.
        TypeTroop[] arrayTroop;
        arrayTroop = new TypeTroop[adminTroopsPanel.barrackSelected.troopsInConstruct.Count];

        int i;
        for (i = 0; i < adminTroopsPanel.barrackSelected.troopsInConstruct.Count; i++)
        {
            arrayTroop[i] = adminTroopsPanel.barrackSelected.troopsInConstruct[i].typeTroop;
        }

        // After this loop i is the index of the filled slot, or arrayTroop.Length when every slot
        // was taken; slots [Archer, None, None] give i = 1.
        for (i = 0; i < arrayTroop.Length; i++)
        {
            if (arrayTroop[i] == TypeTroop.None)
            {
				float troopCost = troopManager.GetTroopDataSummary(typeTroop).cost;

				ResourceManager.GetResourceManager().ChangeResources(-troopCost, 0f);
				
				adminTroopsPanel.barrackSelected.troopsInConstruct[i].typeTroop = typeTroop;

				adminTroopsPanel.barrackSelected.ConstructTroop(typeTroop, adminTroopsPanel.barrackSelected.rallyPointPosition, i);

				adminTroopsPanel.InitializeMenu(
                    adminTroopsPanel.barrackSelected.troopsInConstruct,
                    adminTroopsPanel.barrackSelected.gameObject);
                break;
            }
        }

        // Deselects the barrack whether or not a slot was free.
        adminTroopsPanel.barrackSelected.gameObject.GetComponent<Selectable>().UnSelectMe();

		// The indicator is spawned only when a slot was actually filled, so a full barrack gets
		// none.
		if ( troopConstructionIndicatorPrefab != null && i < arrayTroop.Length )
		{
			GameObject troopConstructionIndicator = 
				GameObjectUtils.Instantiate(
	                troopConstructionIndicatorPrefab, 
	                true, 
	                adminTroopsPanel.transform );
			
			troopConstructionIndicator.transform.localScale = Vector3.one;
			troopConstructionIndicator.transform.parent = null;
			
			UITroopConstructIndicator indicator = troopConstructionIndicator.GetComponent<UITroopConstructIndicator>();
			if ( indicator != null )
			{
				indicator.GoToSlot(typeTroop, this.transform.position, i);
			}
		}
    }

    public void LoadTroop(Troop troop)
    {
        if (troop == null)
        { return; }
        typeTroop = troop.typeTroop;
    }
	#endregion

}
