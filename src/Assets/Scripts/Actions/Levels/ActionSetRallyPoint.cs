/*
 * Lets the player pick a barrack rally point with the next scene touch. Act calls
 * RegisterEventSelectionRallyPoint(true), which shows the poster, raises settingRallyPoint on both
 * menus and swaps SetAttackPoint.MoveTroopsToPoint out of the touch listeners for
 * OnMouseDownOverPoint. That handler works out the touched position, stores it on the barrack if
 * it is valid, places the marker and unregisters itself, which puts MoveTroopsToPoint back.
 * isActive records whether the swap is in place, so the unregister path and OnDestroy undo it only
 * once.
 */
using UnityEngine;

/// <summary>
/// Will set the rally point of the attackers spawn
/// </summary>
public class ActionSetRallyPoint : IAction 
{
    protected SceneTouchManager stm;

    /// <summary>
    /// Will use the barracks selected in this menu
    /// </summary>
    public UIBarrackMenu barrackMenu;

    /// <summary>
    /// Or this AdminTroopsPanel 
    /// </summary>
    public AdminTroopsPanel adminTroopsPanel;

    /// <summary>
    /// The set attack point is necessary to check the touch
    /// and how events interact
    /// </summary>
    protected SetAttackPoint setAttackPoint;

    /// <summary>
    /// The poster showing the notification of the current action
    /// </summary>
	public GameObject posterSelectionRallyPoint;
	public UICancellableButton button;
    protected bool isActive;

    void OnEnable()
    {
        // Both components are read from the same tagged object, and Act, the touch handler and
        // OnDestroy all need them set here first.
        GameObject managerGO = GameObject.FindGameObjectWithTag("SceneTouchManager");
        stm = managerGO.GetComponent<SceneTouchManager>();
        setAttackPoint = managerGO.GetComponent<SetAttackPoint>();
    }

    void OnDisable()
    {
        barrackMenu.settingRallyPoint = false;
        adminTroopsPanel.settingRallyPoint = false;
    }

    void OnDestroy()
    {
        if (isActive && stm != null)
        {
            // Restores MoveTroopsToPoint only if SetAttackPoint had it registered, matching what
            // RegisterEventSelectionRallyPoint removed.
            stm.touchListeners -= OnMouseDownOverPoint;
            if (setAttackPoint.eventIsRegister)
                stm.touchListeners += setAttackPoint.MoveTroopsToPoint;
        }
    }

    public override void Act(GameObject agent)
    {
        RegisterEventSelectionRallyPoint(true);
    }

    void OnMouseDownOverPoint(GameObject go)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(UICamera.lastTouchPosition);

        // A hit on damageableLayerMask selects that object as the target; otherwise
        // lastDamageableObject is cleared so a stale target is not reused.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, setAttackPoint.damageableLayerMask))
        {
            setAttackPoint.lastDamageableObject = hit.collider.gameObject;
        }
        else
        {
            setAttackPoint.lastDamageableObject = null;
        }

        Vector3 collisionPosition;
        // Si se eligió un Damageable
        if (setAttackPoint.lastDamageableObject != null)
        {
            collisionPosition = setAttackPoint.lastDamageableObject.transform.position;
        }
        else
        {
            // With no Damageable, the last NGUI hit point is used, but if that collider is not
            // terrain the point snaps to the collider object's position.
            collisionPosition = UICamera.lastHit.point;
            if (!(UICamera.lastHit.collider is TerrainCollider))
            {
                collisionPosition = UICamera.lastHit.collider.transform.position;
            }
        }
        // Quitamos la diferencia de altura entre el terreno y el punto de choque
        collisionPosition.y = 0f;

        // The closest graph node takes part in the validity check together with the target and the
        // position.
        AIGraphNode AINodeOver = Graph.NodeClosestToPosition(collisionPosition);
        bool validPoint = setAttackPoint.IsPointValid(setAttackPoint.lastDamageableObject, AINodeOver, collisionPosition);
		// Only a valid point changes barrackMenu.barrack.rallyPointPosition, while PlaceRallyPoint
		// still runs with validPoint so the marker shows either result.
		if (validPoint)
		{
			barrackMenu.barrack.rallyPointPosition = collisionPosition;
		}
        setAttackPoint.PlaceRallyPoint(collisionPosition, validPoint, true);
        RegisterEventSelectionRallyPoint(false);
		this.button.ShowNormalState(true);
    }

    public void RegisterEventSelectionRallyPoint(bool register)
    {
        posterSelectionRallyPoint.SetActive(register);
        UILabel mylabel = posterSelectionRallyPoint.GetComponentInChildren<UILabel>();
        if (mylabel != null)
        {
            mylabel.text = Localization.Localize("TIP_BARRACK_SET_RALLY_POINT");
        }

        // Flags are cleared on every call and raised again below only when registering.
        barrackMenu.settingRallyPoint = false;
        adminTroopsPanel.settingRallyPoint = false;

		if (register)
		{
			// MoveTroopsToPoint is removed first so only this handler responds to the selecting
			// touch.
			if (setAttackPoint.eventIsRegister)
				stm.touchListeners -= setAttackPoint.MoveTroopsToPoint;

			barrackMenu.settingRallyPoint = true;
			adminTroopsPanel.settingRallyPoint = true;
			stm.touchListeners += OnMouseDownOverPoint;
			isActive = true;
		}
		else if(isActive)
		{
			// Runs only while isActive, so repeated calls with false do not add MoveTroopsToPoint
			// a second time.
			stm.touchListeners -= OnMouseDownOverPoint;
			if(setAttackPoint.eventIsRegister)
				stm.touchListeners += setAttackPoint.MoveTroopsToPoint;
			isActive = false;
		}
    }
}
