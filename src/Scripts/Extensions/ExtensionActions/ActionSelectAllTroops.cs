using System.Collections.Generic;

public class ActionSelectAllTroops : IAction {

	public override void Act(UnityEngine.GameObject agent) {

		List<Troop> troops = TroopManager.Instance.troopsAlive;

		// No living troops means nothing to select.
		if (troops.Count == 0)
			return;

		for (int i = 0; i < troops.Count; i++) {

			// Get the selectable with drag component to be able to Select it
			SelectableWithDrag selectableWithDrag = troops[i].GetComponentInChildren<SelectableWithDrag>();

			// If found the component, select it
			if (selectableWithDrag != null) {
				selectableWithDrag.Select();
			}
		}
	}
}
