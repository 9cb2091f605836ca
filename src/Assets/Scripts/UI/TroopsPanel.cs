/*
 * Keeps a sliding panel with one button per troop type, each counting the registered live troops
 * of that type. Adding a troop subscribes to its death, bumps an existing button or lays out a new
 * one, and springs the panel in. A death runs RemoveOneTroop, which decrements the count, drops
 * empty buttons, shifts later ones left and springs the panel out when none remain. The spring
 * then calls RemoveTroopMenu to clear everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TroopsPanel : MonoBehaviour {
    public UISprite leftBorderSprite;
    public UISprite rightBorderSprite;
    public Vector3 initialPosition;
    public Vector3 finalPosition;
    public bool isShow = false;
    public GameObject selectedTroopSlotPrefab;
    /// <summary>
    /// Each pair holds a button's TroopSlot and its GameObject, in left-to-right order; the list
    /// index decides the button's x position.
    /// </summary>
    protected List<Pair<TroopSlot, GameObject>> troopsSlots = 
	new List<Pair<TroopSlot, GameObject>>();
    protected List<Troop> troops = new List<Troop>();
    public float offsetButton = 68;
    protected float initialOffset = 32;
    
    void OnEnable() {
        if (this.leftBorderSprite != null) {
            // The first button's x is the left border's x plus half of its scale and one button
            // width, floored. With x 0, scale 20 and offset 68, that gives 44.
            this.initialOffset = Mathf.FloorToInt(this.leftBorderSprite.transform.localPosition.x 
                                                  + (this.leftBorderSprite.transform.localScale.x + this.offsetButton) * 0.5f);
        }
    }
	
    public void ShowTroopsPanel() {
        SpringPosition spr = this.GetComponent<SpringPosition>();
        if (spr != null) {
            // Clears the finish callback so a hide still springing does not empty the menu after
            // the panel comes back.
            spr.callWhenFinished = null;
            SpringPosition.Begin(this.gameObject, this.initialPosition, spr.strength);
        }
        this.isShow = true;
    }

    public void HideTroopsPanel() {
        SpringPosition spr = this.GetComponent<SpringPosition>();
        if (spr != null) {
            spr.callWhenFinished = "RemoveTroopMenu";
            SpringPosition.Begin(this.gameObject, this.finalPosition, spr.strength);
        }
        this.isShow = false;
    }
	
    public void AddTroopToMenu(Troop troop) {
        // A troop already listed is ignored, so it is never counted or subscribed twice.
        if (troop == null || this.troops.Contains(troop)) {
            return;
        }
        troop.damageable.listeners += new Damageable.EntityDeath(OnEntityDeath);
        this.troops.Add(troop);
		
        bool exist = false;
        foreach (Pair<TroopSlot, GameObject> pair in this.troopsSlots) {
            if (pair.First.typeTroop == troop.typeTroop) {
                pair.First.countTroops++;
                exist = true;
                break;
            }
        }
		
        if (!exist) {
            this.AddNewButton(troop);
        }
		
        if (!this.isShow)
            ShowTroopsPanel();
    }

    protected void AddNewButton (Troop troop) {
        GameObject button = GameObjectUtils.Instantiate(this.selectedTroopSlotPrefab, true, this.gameObject.transform);
        // Each new button goes one offset right of the previous one, so the third sits at
        // initialOffset + 2 * 68.
        button.transform.localPosition = new Vector3(this.initialOffset + this.offsetButton * this.troopsSlots.Count,
            0f, 0f);
        button.transform.localScale = this.selectedTroopSlotPrefab.transform.localScale;
        button.transform.localRotation = this.selectedTroopSlotPrefab.transform.localRotation;
		
        TroopSlot btnBehaviour = button.GetComponent<TroopSlot>();
        if (btnBehaviour != null) {
            btnBehaviour.LoadTroop(troop);
            btnBehaviour.countTroops = 1;
            btnBehaviour.typeTroop = troop.typeTroop;
        }
		
        this.troopsSlots.Add(new Pair<TroopSlot, GameObject>(btnBehaviour, button));
		
        if (this.rightBorderSprite != null) {
            // The right border sits half a button past the last button's x.
            this.rightBorderSprite.transform.localPosition =
                new Vector3(this.troopsSlots[this.troopsSlots.Count - 1].Second.transform.localPosition.x 
                            + Mathf.FloorToInt(this.offsetButton * 0.5f), 0f, 0f);
        }
    }
	
    public void RemoveTroopMenu() {
        // Destroys every button and unsubscribes from every listed troop, leaving the panel empty
        // for the next AddTroopToMenu.
        foreach (Pair<TroopSlot, GameObject> pair in this.troopsSlots) {
            Destroy(pair.Second);
        }
        this.troopsSlots.Clear();
        for (int i = 0; i < this.troops.Count; i++) {
            this.troops[i].damageable.listeners -= 
                new Damageable.EntityDeath(OnEntityDeath);
        }
        this.troops.Clear();
    }
	
    public void RemoveOneTroop(Troop troop) {
        if (troop == null) {
            return;
        }
		
        int indexToRemove = - 1;
        // Lays every button out again while searching, and buttons after the removed one move one
        // offset left to close the gap. Removing index 1 of three puts index 2 at initialOffset +
        // 68.
        for (int i = 0; i < this.troopsSlots.Count; ++i) {
            Pair<TroopSlot, GameObject> pair = this.troopsSlots[i];
            // Entries whose GameObject is already destroyed are skipped and not repositioned.
            if (pair.Second == null) {
                continue;
            }

            pair.Second.transform.localPosition =
                new Vector3(this.initialOffset + this.offsetButton * i + 
                            (indexToRemove == -1 ? 0 : -this.offsetButton), 0f, 0f);
            if (pair.First.typeTroop == troop.typeTroop) {
                pair.First.countTroops--;
                if (pair.First.countTroops <= 0) {
                    indexToRemove = i;

                    if (this.gameObject.activeInHierarchy) {
                        // Only destroy troop slots if this menu is active, otherwise a coroutine cannot work
                        StartCoroutine(WaitToDestroyTroopSlot(pair.Second));
                    }
                    else {
                        Destroy(pair.Second);
                    }
                }
            }
        }
        
        if (indexToRemove != - 1) {
            // Only one entry is removed, since AddTroopToMenu gives each type a single button.
            this.troopsSlots.RemoveAt(indexToRemove);
        }

        troop.damageable.listeners -= new Damageable.EntityDeath(OnEntityDeath);
        this.troops.Remove(troop);
		
        // With no buttons left the panel springs out, and the spring then calls RemoveTroopMenu.
        if (this.troopsSlots.Count == 0) {
            this.HideTroopsPanel();
        }
        else {
            if (this.rightBorderSprite != null) {
                this.rightBorderSprite.transform.localPosition =
                    new Vector3(this.troopsSlots[this.troopsSlots.Count - 1].Second.transform.localPosition.x
                                + Mathf.FloorToInt(this.offsetButton * 0.5f), 0f, 0f);
            }
        }
    }
	
    private void OnEntityDeath(Damageable damaged) {
        // Expects the Damageable to sit on a child of the troop, whose Troop component is read
        // from the parent.
        Troop entity = damaged.transform.parent.GetComponent<Troop>();
        RemoveOneTroop(entity);
    }
	
    public IEnumerator WaitToDestroyTroopSlot(GameObject go) {
        yield return new WaitForEndOfFrame();
        Destroy(go);
    }
}
