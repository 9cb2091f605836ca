/*
 * Holds the selected troops and, while registered as a touch listener on SceneTouchManager, turns
 * the next touch into an order. MoveTroopsToPoint raycasts for a damageable object under the touch
 * and sends each troop SetAttackTarget or SetNoAttackTarget. If the line from the closest graph
 * node to the point is blocked, it moves the destination to that node. It then gives each troop a
 * path and a shared group id, and shows a good or wrong rally marker. AddTroop registers the
 * listener on first use, and RegisterEvent toggles registration and clears the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetAttackPoint : MonoBehaviour {
	public TroopsPanel troopsPanel;
	
	public OnSelectTarget listeners;
	
	public GameObject lastDamageableObject;
	
	public GameObject goodRallyPoint;
	public GameObject wrongRallyPoint;

    /// <summary>
    /// Static, so ids stay unique across instances; it advances once for each order that reaches
    /// path assignment.
    /// </summary>
    protected static int nextIdGroup = 0;
	
	public LayerMask layerMask;
	public LayerMask damageableLayerMask;
	
	public List<Troop> troops = new List<Troop>();
	
	public bool eventIsRegister;
	
	public void MoveTroopsToPoint(GameObject go){
		// Touching another draggable troop cancels this order and tells listeners the touch
		// selected a troop itself; touches on a barrack or empty slot are ignored and registration
		// is kept.
		if(go.GetComponent<SelectableWithDrag>() != null) {
			troopsPanel.RemoveTroopMenu();
			RegisterEvent(false);
			if (listeners != null) listeners(null, true);
			return;
		} else if (go.GetComponent<Barrack>() != null || go.GetComponent<EmptyGroundSlot>() != null) {
			return;
		}
		
		
		// With no troops left, the listener unregisters and the touch is dropped.
		if(troops.Count<=0) {
			RegisterEvent(false);
			return;
		}

		RaycastHit hit;
		Damageable damageable = null;
		
		Ray touchRay = Camera.main.ScreenPointToRay(UICamera.lastTouchPosition);


		// lastDamageableObject is set on any hit on the mask, but damageable stays null when that
		// object has no Damageable in its children.
		if(Physics.Raycast(touchRay, out hit,float.PositiveInfinity, (int) damageableLayerMask)){
			lastDamageableObject = hit.collider.gameObject;
			damageable = lastDamageableObject.GetComponentInChildren<Damageable>();
		}else {
			lastDamageableObject = null;
		}
		
		
		bool isCloseCombatTroop = false;
		
		Vector3 point;
		if (lastDamageableObject != null) {
			point = lastDamageableObject.transform.position;
		} else {
			point = UICamera.lastHit.point;
			// For a non-terrain hit, the aim is the hit object's origin rather than the surface
			// point.
			if (UICamera.lastHit.collider != null && ! (UICamera.lastHit.collider is TerrainCollider) ) {
				point = UICamera.lastHit.collider.transform.position;
			}
		}
		// Flattened onto the ground plane before looking up the graph node.
		point.y = 0;
		AIGraphNode closestNodeToPoint = Graph.NodeClosestToPosition(point); 
		foreach (Troop troop in troops) {
			if (troop != null) {
				// A single non-ranged troop marks the whole group as close combat, which changes
				// which rally marker is shown.
				if (!isCloseCombatTroop && ! (troop is RangedTroop)) {
					isCloseCombatTroop = true;
				}
				
				if (damageable != null) {
					// DontRequireReceiver lets troops without these handlers ignore the message.
					troop.SendMessage ("SetAttackTarget", damageable , SendMessageOptions.DontRequireReceiver);
				} else {
					troop.SendMessage ("SetNoAttackTarget", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		bool isValid; 
		if (damageable != null) {       
	        isValid = IsPointValid(damageable.gameObject, closestNodeToPoint, point);
		} else {
	        isValid = IsPointValid(null, closestNodeToPoint, point);
		}
		
        Vector3 position = point;
        // An unreachable point is replaced by the node's own position as the destination.
        if (!isValid && closestNodeToPoint != null) {
            position = closestNodeToPoint.position;
        }
		// Without a graph node, no paths, group id or listener call are issued, but the rally
		// marker is still placed.
		if (closestNodeToPoint != null) {
			foreach (Troop troop in troops) {
				if (troop != null) {
					SteeringSeekPath steeringSeek = troop.GetComponentInChildren<SteeringSeekPath>();
			        if (steeringSeek == null) continue;
				
                    bool temp;
			        steeringSeek.path = troop.CalculatePathTo(position, closestNodeToPoint, out temp);
                    // One troop whose path is not valid makes the whole order invalid.
                    isValid = temp && isValid;
                    troop.idGroup = nextIdGroup;
				}
			}
            nextIdGroup++;
			
			if (listeners != null) 
			{
				if (lastDamageableObject == null) {
					listeners(null, false);
				} else {
					listeners(lastDamageableObject.GetComponentInChildren<Damageable>(), false);
				}
			}
		}
        PlaceRallyPoint(point, isValid, isCloseCombatTroop);
    }
	
	public bool RegisterEvent(bool listen) {
		// Returns false and changes nothing if registration is already in the requested state.
		if(eventIsRegister == listen)
			return false;
		
		SceneTouchManager scTM = SceneTouchManager.instance;
		if (scTM != null){
			// Both registering and unregistering unselect every troop currently in the list.
			foreach (Troop t in troops) {
				if(t==null)
					continue;
				Selectable selectable = t.GetComponentInChildren<Selectable>();
				if(selectable!=null)
					selectable.UnSelectMe();
				
				SelectableWithDrag selDrag = t.GetComponentInChildren<SelectableWithDrag>();
				if (selDrag!=null){
					selDrag.isSelected = false;
				}
			}
			
			if(listen){
				scTM.touchListeners += MoveTroopsToPoint;
				eventIsRegister=true;
			}else{
				troopsPanel.RemoveTroopMenu();
				scTM.touchListeners -= MoveTroopsToPoint;
				eventIsRegister=false;
			}
		}
		// The list is cleared even when SceneTouchManager.instance is null.
		troops.Clear();
		return true;
	}

    public void PlaceRallyPoint(Vector3 position, bool isValid, bool isCloseCombatTroop) {    
		GameObject rallyPoint = goodRallyPoint;
		// Invalid ranged-only orders show the wrong marker unless they aimed at an Enemy, in which
		// case nothing is shown; any other invalid order shows the wrong marker.
		if (!isCloseCombatTroop && ! isValid) {
			if (lastDamageableObject == null || lastDamageableObject.GetComponent<Enemy>() == null)
			{
				rallyPoint = wrongRallyPoint;
			} else {
	           return;
			}
			
		}
		else if (! isValid)
		{
			rallyPoint = wrongRallyPoint;
		}
		else if (lastDamageableObject != null && lastDamageableObject.GetComponent<Enemy>() != null)
		{
			// A valid order on an Enemy that has a Selectable flashes the enemy instead of placing
			// a marker.
			Selectable selectTarget = lastDamageableObject.GetComponent<Selectable>();
			if (selectTarget != null){
				selectTarget.SelectMeForTime();
				return;
			}
		}
		 
		rallyPoint.transform.position = position;
		
		// Turning the marker off and on restarts its enable-time behaviour even when it is already
		// visible.
		rallyPoint.SetActive(false);
		rallyPoint.SetActive(true);
		rallyPoint.SendMessage("StartShowing");
    }
	
	/// <summary>
	/// Barrack and EmptyGroundSlot targets are never valid, and with no node any point is valid.
	/// Otherwise a ray from the node toward the position, limited to their distance, must hit
	/// nothing on layerMask, or only the target's hierarchy or the node itself.
	/// </summary>
	public bool IsPointValid(GameObject target, AIGraphNode endNode, Vector3 position) {
        if (target != null) {
			if (target.GetComponent<Barrack>() != null || target.GetComponent<EmptyGroundSlot>() != null) {
				return false;
			}
		}
		if (endNode == null) {
			return true;
		}
		int mask = layerMask.value;
        RaycastHit hit;
        Vector3 direction = position - endNode.position;

        if (Physics.Raycast(endNode.position, direction, out hit, direction.magnitude, mask))
		{
			// && binds tighter than ||, so a hit on the node's own object counts even when there
			// is no target.
			if (target != null && hit.collider.transform.root == target.transform.root || hit.collider.gameObject == endNode.gameObject) {
				return true;
			}
            return false;
        }
		return true;
    }
	
	public void AddTroop(Troop troop){
		if(troop == null || troops.Contains(troop)) return;
		
		// Registering comes before the add because the first registration clears the list; later
		// calls return early without clearing.
		RegisterEvent(true);
		
		troops.Add(troop);
		troopsPanel.AddTroopToMenu(troop);
	}
	
	public void RemoveTroop(Troop troop){
		if(troop == null || !troops.Contains(troop)) return;
		
		troops.Remove(troop);
	}
	
	/// <summary>
	/// selectedItSelf is true when the touch picked another selectable troop instead of giving an
	/// order.
	/// </summary>
	public delegate void OnSelectTarget(Damageable target, bool selectedItSelf);
}
