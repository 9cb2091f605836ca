/*
 * Fills troop stat labels for a troop type. Setting typeTroop finds the troop manager if needed,
 * reads the type's summary and writes power, defense, health, name and price; ConfigureToolTip
 * takes the type from the button's ActionAddTroop, and LoadTroop from a troop.
 */
using UnityEngine;

public class UITooltipAddTroop : MonoBehaviour 
{
	public TypeTroop m_typeTroop;	
	protected TroopManager troopManager;
	
	public UILabel labelPower;
	public UILabel labelDefense;
	public UILabel labelHealth;
	public UILabel labelName;
	public UILabel labelPrice;
    
    public TypeTroop typeTroop
    {
        get{return m_typeTroop;}
        set
        {
            m_typeTroop = value;
            if (troopManager == null)
                troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();
            SummaryTroop tr = troopManager.GetTroopDataSummary(m_typeTroop);
            
            // Power is shown rounded to a whole number.
            labelPower.text = tr.GetRateDamage().ToString("0"); 
            labelDefense.text = tr.GetTotalDefense().ToString();
            labelHealth.text = tr.health.ToString();
            labelName.text = typeTroop.ToString();
            labelPrice.text = tr.cost.ToString();
        }
    }
	
	void Start () 
	{
         troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();
        // Assigning the property to itself runs the setter, so the labels show the inspector-set
        // type at start.
        typeTroop = typeTroop;
	}
	
	public void ConfigureToolTip(GameObject button)
	{
		if(button == null)
			return;
		
		ActionAddTroop act = button.GetComponent<ActionAddTroop>();
		
		if(act == null)
			return;
		
		typeTroop = act.typeTroop;
	}
	
	public void LoadTroop(Troop troop)
	{
		if(troop == null)
			return;
		
		typeTroop = troop.typeTroop;
		
	}
}
