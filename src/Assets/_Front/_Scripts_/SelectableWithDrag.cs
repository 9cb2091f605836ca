/*
 * Press and drag handler on a troop's touchable object, driven by UICamera callbacks. A press
 * shows the scene's shared selection collider at the touch point and makes the touch manager's
 * SetAttackPoint listen for the next touch, adding that component if it is missing. It also clears
 * the group's cohesion targets and links the collider back to this script. Dragging slides the
 * collider along the hit point at a fixed height, and releasing hides it. Select adds the troop to
 * SetAttackPoint once and notifies listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectableWithDrag : MonoBehaviour {
	public SetAttackPoint attackPointScript;
	
	public bool isSelected;
	
	public Troop troop;
	
	public OnSelect listeners;
	
	public Selectable selectable;
	
	public GameObject selectionCollider;
	
	void Start() {
		GameObject inputData = GameObject.FindGameObjectWithTag ("SceneTouchManager");
		// Needs an object tagged SceneTouchManager; every instance ends up moving that one shared
		// collider.
		selectionCollider = inputData.GetComponent<SceneTouchManager>().selectionCollider;
	}	
	
	void OnDrag (Vector2 delta) {
		Vector3 aux = UICamera.lastHit.point;
		// Only X and Z follow the touch; the collider keeps its own height.
		aux.y = selectionCollider.transform.position.y;
		
		selectionCollider.transform.position = aux;
	}
	
	void OnPress(bool isDown){
		if(isDown){
			selectionCollider.SetActive(true);
			
			SceneTouchManager.instance.OnMouseDownOverObject(this.gameObject);
			
			attackPointScript = SceneTouchManager.instance.GetComponent<SetAttackPoint>();
			if(attackPointScript==null)
				attackPointScript = SceneTouchManager.instance.gameObject.AddComponent<SetAttackPoint>();
			// Unregistering first and then registering always leaves SetAttackPoint listening with
			// an empty troop list, whatever state it was in, because RegisterEvent clears the list
			// whenever the state changes.
			attackPointScript.RegisterEvent(false);
			attackPointScript.RegisterEvent(true);
			
		
			// The parent must have a SteeringCohesion in its children; its targets end up as a new
			// empty list either way.
			SteeringCohesion stCohesion = this.gameObject.transform.parent.GetComponentInChildren <SteeringCohesion>();
			if(stCohesion.targets.Count>=1){
				stCohesion.targets.Remove(this.gameObject.transform.parent.gameObject);
			}
			stCohesion.targets = new List<GameObject>();
			
			selectionCollider.GetComponent<UISelectionColliderTroops>().selectableWithDrag = this;
			
			Vector3 aux = UICamera.lastHit.point;
			aux.y = selectionCollider.transform.position.y;
			
			selectionCollider.transform.position = aux;
			
		}else{
			
			selectionCollider.SetActive(false);
			
		}
	}
	
	void OnDisable(){
		isSelected = false;
		// A disabled troop leaves the pending order so it is not moved by the next touch.
		if(attackPointScript != null)	attackPointScript.RemoveTroop(troop);
	}
	
	public void Select() {
		// Guards against adding the troop twice and firing listeners again.
		if (isSelected) return;
		
		isSelected = true;
		attackPointScript = SceneTouchManager.instance.GetComponent<SetAttackPoint>();
		if(attackPointScript==null)
			attackPointScript = SceneTouchManager.instance.gameObject.AddComponent<SetAttackPoint>();
		attackPointScript.AddTroop(troop);
		
		if(selectable!=null)selectable.SelectMe();
		
		if (listeners != null) listeners();
	}
	
	public delegate void OnSelect();
}
