/*
 * Offers a construction menu on an empty ground slot, with one button per allowed barrack type.
 * SetActiveMenu, which is ignored while the menu is already active, destroys the earlier buttons
 * and creates new ones. It wires each button to its barrack prefab, loaded from Resources, and
 * then activates the menu. The menu deactivates when a scene touch lands on anything other than
 * the slot or an object under the menu's transform.
 */
using UnityEngine;

public class UIBarrackSlotMenu : MonoBehaviour {

    protected GameObject slotObject;
    public EmptyGroundSlot slot;
    protected SceneTouchManager sceneTouchManager;
    public GameObject barrackButtonPrefab;
    public GameObject barrackButtonsParent;
    protected TypeBarrack[] barrackTypesAvailable = new TypeBarrack[0];
    protected GameObject[] barrackButtons = new GameObject[0];
    public GameObject tooltip;
    public UILabel tooltipLabel;

    private void Start() {
        if (sceneTouchManager == null) {
            GameObject sceneTouchManagerGO = GameObject.FindGameObjectWithTag("SceneTouchManager");
            if (sceneTouchManagerGO != null) {
                sceneTouchManager = sceneTouchManagerGO.GetComponent<SceneTouchManager>();
            }
        }
        if (sceneTouchManager != null) {
            sceneTouchManager.touchListeners += OnGameObjectTouched;
        }
    }

    private void OnDestroy() {
        if( sceneTouchManager != null ) {
            sceneTouchManager.touchListeners -= OnGameObjectTouched;
        }
    }

    public void SetActiveMenu( GameObject go, TypeBarrack[] barrackTypesAvailable ) {
        // A call while the menu is open does nothing, so the menu must close before it is filled
        // for another slot.
        if( gameObject.activeInHierarchy ) {
            return;
        }
        for( int i=0; i<barrackButtons.Length; i++ ) {
            // Destroy completes at the end of the frame, while DetachChildren below unparents
            // every child of barrackButtonsParent immediately.
            Destroy( barrackButtons[i] );
        }
        barrackButtons = new GameObject[barrackTypesAvailable.Length];
        Transform parent = transform;
        if( barrackButtonsParent != null ) {
            parent = barrackButtonsParent.transform;
            barrackButtonsParent.transform.DetachChildren();
        }
        for( int i=0; i<barrackTypesAvailable.Length; i++ ) {
            GameObject button = GameObjectUtils.Instantiate(barrackButtonPrefab, true, parent);
            barrackButtons[i] = button;
            // Null for a type with no case in LoadBarrackPrefab. The button is still made, the
            // action and condition receive null, and LoadBarrack is skipped.
            GameObject barrack = LoadBarrackPrefab(barrackTypesAvailable[i]);
            ActionGameConstructBarrack actionConstructBarrack = button.GetComponent<ActionGameConstructBarrack>();
            if( actionConstructBarrack != null ) {
                // The construct action gets a back reference to this menu along with the prefab it
                // builds.
                actionConstructBarrack.parentBarrackMenuSlot = this;
                actionConstructBarrack.barrack = barrack;
            }
            ConditionConstructBarrack conditionConstructBarrack = button.GetComponent<ConditionConstructBarrack>();
            if( conditionConstructBarrack != null ) {
                conditionConstructBarrack.barrackPrefab = barrack;
                conditionConstructBarrack.tooltip = tooltipLabel;
            }
            BarrackSlot barrackSlot = button.GetComponent<BarrackSlot>();
            if( barrackSlot != null && barrack != null ) {
                barrackSlot.LoadBarrack( barrack.GetComponent<Barrack>() );
            }
            UIDoubleButton doubleButton = button.GetComponent<UIDoubleButton>();
            if( doubleButton != null ) {
                doubleButton.tooltip = tooltip;
            }
        }
        slotObject = go;
        gameObject.SetActive( true );
    }

    /// <summary>
    /// Each type maps to a fixed prefab name in a Resources folder; Resources.Load returns null if
    /// the name is missing.
    /// </summary>
    private GameObject LoadBarrackPrefab( TypeBarrack typeBarrack ) {
        GameObject go = null;
        switch( typeBarrack ) {
            case TypeBarrack.Ground:
                go = Resources.Load( "BarrackGround" ) as GameObject;
                break;
            case TypeBarrack.Pit:
                go = Resources.Load( "BarrackPit" ) as GameObject;
                break;
            case TypeBarrack.Crypt:
                go = Resources.Load( "BarrackCrypt" ) as GameObject;
                break;
        }
        return go;
    }
        
    private void OnGameObjectTouched(GameObject go) {
        if (go != slotObject) {
            // Touches on objects under this menu's transform keep it open; a null touch closes it.
            if( go != null && go.transform.IsChildOf( transform ) ) {
                return;
            }
            gameObject.SetActive(false);
        }
    }

}
