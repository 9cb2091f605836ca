/*
 * When the trigger meets an unselected SelectableWithDrag, and selectableWithDrag is set, selects
 * it and adds it to a SteeringCohesion under the other object's parent, which must exist.
 */
using UnityEngine;

public class UISelectionColliderTroops : MonoBehaviour 
{
	public SelectableWithDrag selectableWithDrag;
	public static int count = 0;
	
	void OnTriggerEnter(Collider other)
	{
		if (selectableWithDrag != null && other.GetComponent<SelectableWithDrag>() != null)
		{
			SelectableWithDrag staticSquad = other.GetComponent<SelectableWithDrag>();
			if (!staticSquad.isSelected)
			{
				SteeringCohesion steerCohesion = other.transform.parent.GetComponentInChildren<SteeringCohesion>();
				if (steerCohesion != null)
				{
					steerCohesion.targets.Add(other.gameObject);
				}
				staticSquad.Select();
			}
		}
	}
}
