using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// This action selects all the troops in the troopsPanel that are like the troop type of the troop slot
/// the panel is labeled. For instance, you want to select all the swordsMen in the troopsPanel for the
/// UISlotTroop labeled with "swordsMan"
/// </summary>
public class ActionSelectTroopsInTroopMenu : IAction 
{
	public SetAttackPoint sap;

	public TroopsPanel troopsPanel;
	public UIOneClickButton uiOneClickButton;

	/// <summary>
	/// The slot of a type of troop that you are trying to icrease the quantity
	/// of troops
	/// </summary>
	public TroopSlot troopSlot;
	
	void Start() 
	{
		sap = GameObject.FindGameObjectWithTag ("SceneTouchManager").GetComponent<SetAttackPoint> ();
		troopsPanel = GameObject.FindGameObjectWithTag ("PanelTroopMenu").GetComponent<TroopsPanel> ();
	}

	/// <summary>
	/// Keeps only troops of the slot's type. The others are unselected, then dropped from the panel
	/// and from sap.troops.
	/// </summary>
	public override void Act (GameObject agent)
	{
		// Create a list with all the troops in the troopPanel that are different of the troopType we need to add
		List<Troop> listTroopTypeNotToAdd = new List<Troop>();

		// Removal waits for the second loop so that sap.troops is never changed while it is being
		// enumerated.
		foreach(Troop troop in sap.troops)
		{
			if(troop.typeTroop != troopSlot.typeTroop)
			{
				troop.GetComponentInChildren<Selectable>().UnSelectMe();
				troop.GetComponentInChildren<SelectableWithDrag>().isSelected = false;
				listTroopTypeNotToAdd.Add(troop);
			}
		}

		// Remove all the troops in the troopPanel that are different of the troopType we need to add
		foreach(Troop troop in listTroopTypeNotToAdd)
		{
			troopsPanel.RemoveOneTroop(troop);
			sap.troops.Remove(troop);
		}

		listTroopTypeNotToAdd = null;
		// The button's selected flag is cleared once the selection is done.
		uiOneClickButton.buttonSelected = false;
	}
}
