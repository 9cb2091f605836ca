/*
 * Shows a selected barrack's construction queue as a row of slot buttons and hides it when the
 * player touches elsewhere. InitializeMenu clears old TroopSlot children and makes one button per
 * TroopInConstruct: a troop button for a typed entry, or an empty button for None. It then calls
 * SetActiveMenu, which subscribes to scene touches and to the barrack GUI menu's hide event and
 * shows the spring menu. OnGameObjectTouched either rebuilds the row for another touched barrack
 * or hides it. HideMenu restores troopsPanel and selectAllButton, which InitializeMenu hid.
 */
using UnityEngine;

public class AdminTroopsPanel : MonoBehaviour {

    protected SceneTouchManager sceneTouchManager;

    public SpringMenu springMenu;
    
    // Troop slots
    public GameObject barrackObject;
    public GameObject emptyButton;
    public GameObject troopButton;
    public SpringMenu guiBarrackSpringMenu;
    public Barrack barrackSelected;
    public GameObject panel;
    protected TroopManager troopManager;
    //Panel where you can drop the troops
    public GameObject troopsPanel;
    public GameObject selectAllButton;

    public GameObject tooltipObject;
    public UILabel tooltipLabel;

    public bool settingRallyPoint;

    public GameObject[] troopButtons;

    public float offsetButton = 75;
    public Vector3 initialOffset = Vector3.zero;

    private void Awake() {
        troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();
        sceneTouchManager = GameObject.FindGameObjectWithTag("SceneTouchManager").GetComponent<SceneTouchManager>();
    }

    private void OnEnable() { // Cuando se carga el objeto.
        settingRallyPoint = false;
    }

    public void SetActiveMenu (GameObject go) { // Cuando se carga el menu.
        // Removing before adding keeps a single subscription when SetActiveMenu runs again for
        // another barrack; otherwise each rebuild would add one more handler call per touch.
        sceneTouchManager.touchListeners -= OnGameObjectTouched;
        sceneTouchManager.touchListeners += OnGameObjectTouched;
        guiBarrackSpringMenu.listeners -= OnGUIBarrackHidden;
        guiBarrackSpringMenu.listeners += OnGUIBarrackHidden;
        springMenu.Show();
        // OnGameObjectTouched compares against this object, so touching the shown barrack again
        // leaves its slots in place.
        barrackObject = go;
    }

    // OBTENGO TODO LO QUE TOQUEN EN LA PANTALLA, ELIMINO LOS SLOTS Y MUESTRO LOS SLOTS DE LA BARRACA
    private void OnGameObjectTouched(GameObject go) {      
        // While settingRallyPoint is true, a touch on another object returns before the reset
        // below, so the menu stays open and the flag stays set. A touch on the shown barrack
        // clears the flag.
        if (go != barrackObject) {
            if( settingRallyPoint ) {
                return;
            }
            // HideMenu also unsubscribes this handler; if the touched object is a barrack,
            // InitializeMenu subscribes it again through SetActiveMenu. A null touch only hides.
            HideMenu();
            Barrack barrack = go != null ? go.GetComponent<Barrack>() : null;
            if (barrack != null) {
                barrackSelected = barrack;
                InitializeMenu(barrack.troopsInConstruct, go);
            }
        }
        settingRallyPoint = false;
    }

    private void OnDisable() {
        settingRallyPoint = false;
    }

    /// <summary>
    /// Slots follow list order. An entry whose type has no available prefab gets no button but
    /// still advances index, so its troopButtons entry stays null and later buttons keep their x
    /// position.
    /// </summary>
    public void InitializeMenu(System.Collections.Generic.List<TroopInConstruct> troopsInConstruct, GameObject barrack) { //Metodo para agregar y borrar tropas.
        settingRallyPoint = false;
        DestroySlots();
        barrackSelected = barrack.GetComponent<Barrack>();
        // The array is indexed by queue position; UITroopConstructIndicator reads it by slot
        // number to find a target button.
        troopButtons = new GameObject[ troopsInConstruct.Count ];
        int index = 0;
        int filledSlots = 0;
        
        foreach (TroopInConstruct troopInConstruct in troopsInConstruct) {
            Troop troop = null;
            GameObject prefabSlotButton = emptyButton;
            // None marks an unused slot, which keeps the emptyButton prefab and a null troop.
            if( troopInConstruct.typeTroop != TypeTroop.None) { // NO SOY SIEGE
				//Busco la tropa a construir
                GameObject prefab = troopManager.PrefabTroop( troopInConstruct.typeTroop );
                // PrefabTroop returns null both for an unknown type and for a type the level
                // doesn't make available.
                if( prefab == null ) {
                    index++;
                    continue;
                }
                troop = prefab.GetComponent<Troop>();
                prefabSlotButton = troopButton;
            }
            GameObject button = GameObjectUtils.Instantiate(prefabSlotButton, true, panel.transform);
            
            // With offsetButton 75, the button at index 2 sits 150 units right of the prefab's own
            // local position plus initialOffset.
            button.transform.localPosition = prefabSlotButton.transform.localPosition + initialOffset + new Vector3( offsetButton * index, 0, 0 );
            button.transform.localScale = prefabSlotButton.transform.localScale;
            button.transform.localRotation = prefabSlotButton.transform.localRotation;
            ButtonSlotTroop buttonSlotTroop = button.GetComponent<ButtonSlotTroop>();
            if( troopInConstruct.typeTroop != TypeTroop.None) {
                buttonSlotTroop.troopInConstruct = troopInConstruct;
                filledSlots++;
            }
            ActionSellSlot actionSell = button.GetComponent<ActionSellSlot>();
            if( actionSell != null ) {
                actionSell.typeTroop = troopInConstruct.typeTroop;
                // idSlot is the queue position, not a count of filled slots, so it matches the
                // index in troopsInConstruct.
                actionSell.idSlot = index;
            }
            TroopSlot troopSlot = button.GetComponent<TroopSlot>();
            if( troopSlot != null ) {
                troopSlot.LoadTroop(troop);
            }
            troopButtons[index] = button;
            index++;
        }
        SetActiveMenu( barrack );
        troopsPanel.SetActive( false );
        selectAllButton.SetActive( false );

        if( tooltipObject != null ) {
            // The tooltip shows only when the typed slots that got a button exactly equal
            // maxPopulation, for example 4 of 4. Skipped entries don't count.
            if( filledSlots == barrackSelected.maxPopulation ) {
                tooltipObject.SetActive(true);
            }
            else {
                tooltipObject.SetActive(false);
            }
        }
    }

    public void HideMenu() {
        springMenu.Hide();
        sceneTouchManager.touchListeners -= OnGameObjectTouched;
        DestroySlots();
        troopsPanel.SetActive( true );
        selectAllButton.SetActive( true );
    }

    /// <summary>
    /// Unsubscribing first makes this callback run once for each SetActiveMenu call.
    /// </summary>
    private void OnGUIBarrackHidden() {
        guiBarrackSpringMenu.listeners -= OnGUIBarrackHidden;
        HideMenu(); 
    }

    /// <summary>
    /// Only objects carrying a TroopSlot are removed. Destroy takes effect at the end of the frame,
    /// so old buttons still exist while InitializeMenu adds the new ones.
    /// </summary>
    private void DestroySlots() { // Metodo para borrar todos los viejos slots.
        TroopSlot[] troopSlots = GetComponentsInChildren<TroopSlot>();
        for (int i = 0; i < troopSlots.Length; i++) {
            Destroy(troopSlots[i].gameObject);
        }
    }
}
