/*
 * Shows the troop-recruiting menu for a selected barrack. SetActiveMenu stores the barrack, shows
 * the spring menu and rebuilds one button per available troop type, stacked vertically under
 * barrackPanel. Messages tell each button its barrack, troop and event receiver. A scene touch on
 * anything but the barrack hides the menu unless settingRallyPoint is set. The touch subscription
 * lasts from Start to OnDestroy.
 */
using UnityEngine;

public class UIBarrackMenu : MonoBehaviour {
    public Barrack barrack;
    public SpringMenu springMenu;
    public SceneTouchManager sceneTouchManager;
    protected GameObject slotObject;
    public GameObject barrackPanel;
    public UITooltipAddTroop troopTooltip;
    public GameObject slotsTooltip;
    public GameObject troopButtonPrefab;
    public bool settingRallyPoint;
    public float offsetButton = 115;
    public Vector3 initialOffset = new Vector3(0, 32, 0);
    public IAction showAction;

    // Use this for initialization
    void Start () {
        // An inspector reference is used first; otherwise the tagged object is searched once, and
        // without one, no touches are handled.
        if ( sceneTouchManager == null ) {
            GameObject sceneTouchManagerGO = GameObject.FindGameObjectWithTag( "SceneTouchManager" );
            if( sceneTouchManagerGO != null ) {
                sceneTouchManager = sceneTouchManagerGO.GetComponent<SceneTouchManager>();
            }
        }
        if ( sceneTouchManager != null ) {
            sceneTouchManager.touchListeners += OnGameObjectTouched;
        }
    }

    private void OnDestroy() {
        if( sceneTouchManager != null ) {
            sceneTouchManager.touchListeners -= OnGameObjectTouched;
        }
    }

    private void OnEnable() {
        settingRallyPoint = false;
    }

    public void SetActiveMenu( Barrack barrack ) {
        this.barrack = barrack;
        springMenu.Show();
        SetupBarrackMenu( barrack );
        // slotObject is set after setup, and it is the only object whose touch leaves the menu
        // open.
        slotObject = barrack.gameObject;
    }

    private void OnGameObjectTouched(GameObject go) {
        // A touch that hits nothing leaves the menu as it is.
        if( go == null ) {
            return;
        }
        if (go != slotObject) {
            // While settingRallyPoint is true, other touches return before the reset, so the menu
            // stays open and the flag stays set.
            if( settingRallyPoint ) {
                return;
            }
            springMenu.Hide();
        }
        settingRallyPoint = false;
    }

    private void OnDisable() {
        settingRallyPoint = false;
    }

    protected void SetupBarrackMenu( Barrack barrack ) {
        if( barrack == null ) {
            return;
        }
        settingRallyPoint = false;
        CleanMenu();
        if( showAction != null ) {
            showAction.Act( this.gameObject );
        }
        
        TroopManager troopManager = TroopManager.Instance;
        if( troopManager == null ) {
            Debug.LogError("[UIBarrackMenu] SetupBarrackMenu: TroopManager null");
            return;
        }
        int troopIndex = 0;
        // troopIndex counts only buttons actually made, so skipped types leave no gap. For
        // example, types [A, None, B] put B at position 1.
        for( int i = 0; i < barrack.troopsAvailable.Length; i++ ) {
            Troop troop = null;
            TypeTroop typeTroop = barrack.troopsAvailable[i];
            if( typeTroop != TypeTroop.None ) { // NO SOY SIEGE                                
				GameObject prefab = troopManager.PrefabTroop( typeTroop );
                if( prefab == null ) {
                    continue;
                }
                troop = prefab.GetComponent<Troop>();
			} else {
				continue;
			}
            AddNewButton( troop, troopIndex );
            troopIndex++;
        }
    }

    protected void AddNewButton( Troop troop, int position ) {
        if( troop == null ) {
            return;
        }
        GameObject button = GameObjectUtils.Instantiate(troopButtonPrefab, true, barrackPanel.transform);
        // Buttons stack upward by offsetButton; with the defaults, position 2 sits at y = 32 +
        // 115×2 = 262.
        button.transform.localPosition = initialOffset + new Vector3( 0, offsetButton * position, 0);
        button.transform.localScale = troopButtonPrefab.transform.localScale;
        button.transform.localRotation = troopButtonPrefab.transform.localRotation;
        // DontRequireReceiver lets button parts lack any of these methods without raising errors.
        button.BroadcastMessage( "SetBarrack", barrack, SendMessageOptions.DontRequireReceiver );
        button.BroadcastMessage( "LoadTroop", troop, SendMessageOptions.DontRequireReceiver );
        button.BroadcastMessage( "SetEventReceiver", this.gameObject, SendMessageOptions.DontRequireReceiver );
        UIDoubleButton doubleButton = button.GetComponent<UIDoubleButton>();
        if( doubleButton != null ) {
            // troopTooltip must be assigned whenever the button prefab has a UIDoubleButton.
            doubleButton.tooltip = troopTooltip.gameObject;
        }
    }

    public void ShowSlotsTooltip() {
        slotsTooltip.SetActive( true );
    }

    protected void CleanMenu() {
        // Passing true includes inactive children, so hidden buttons from an earlier barrack are
        // also removed; children without ActionAddTroop stay.
        Component[] actionAddTroops = barrackPanel.GetComponentsInChildren(typeof(ActionAddTroop), true);
        for( int i=0; i < actionAddTroops.Length; i++ ) {
            Destroy( actionAddTroops[i].gameObject );
        }
    }
}
