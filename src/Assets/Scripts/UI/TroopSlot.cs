/*
 * A slot button for a troop type. It holds a count shown on the label and a sprite taken from a
 * troop, or from the troop manager's summary for a type. Type None shows the fallback sprite,
 * which skips the double button's remembered name.
 */
using UnityEngine;

public class TroopSlot : MonoBehaviour {
    protected int mCountTroops = 0;
    public TypeTroop typeTroop;
    public UISprite sprite;
    public UILabel label;
    public UIDoubleButton doubleButton;
    public string noneTroopSpriteName = "noneTroopButton";
    
    public int countTroops {
        get {
            return this.mCountTroops;	
        }
        set {
            this.mCountTroops = value;
            if (this.label != null) {
                // The label only changes through this setter, so writing mCountTroops directly
                // leaves the text stale.
                this.label.text = this.mCountTroops + "";
            }
        }
    }
    
    public void SetSpriteName(string spriteName) {
        // Requires sprite to be set, unlike the load methods, which check it first.
        this.sprite.spriteName = spriteName;
        if (this.doubleButton != null) {
            this.doubleButton.previousSpriteName = spriteName;
        }
        this.sprite.MakePixelPerfect();
    }
    
    public void LoadTroop(Troop troop) {
        if (troop != null) {
            this.typeTroop = troop.typeTroop;
            if (this.sprite != null) {
                if (this.typeTroop != TypeTroop.None) {
                    this.SetSpriteName(troop.sprite);
                }
                else {
                    this.sprite.spriteName = this.noneTroopSpriteName;
                    this.sprite.MakePixelPerfect();
                }
            }
        }
    }
    
    public void LoadTroopByType (TypeTroop troopType) {
        SummaryTroop summaryTroop = TroopManager.Instance.GetTroopDataSummary(troopType);
        // An unknown type leaves the slot unchanged, including typeTroop.
        if (summaryTroop == null) {
            return;
        }
        
        this.typeTroop = troopType;
        if (this.sprite != null) {
            if (this.typeTroop != TypeTroop.None) {
                this.SetSpriteName(summaryTroop.sprite);
            }
            else {
                this.sprite.spriteName = this.noneTroopSpriteName;
                this.sprite.MakePixelPerfect();
            }
        }
    }
}
