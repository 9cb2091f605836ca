/*
 * Fills tooltip labels from a barrack. Setting the barrack property rewrites them, and every label
 * shows a dash when it is null. Start assigns the property to itself so the labels are filled
 * once, and ConfigureToolTip sets it from the barrack of a construct-barrack button.
 */
using UnityEngine;

public class UIBarrackTooltip : MonoBehaviour {
    protected Barrack mBarrack = null;
    public UILabel labelDescription = null;
    public UILabel labelPopulation = null;
    public UILabel labelMana = null;
    public UILabel labelGold = null;
    public UILabel labelName = null;
    public UILabel labelPrice = null;
    
    public Barrack barrack {
        get {
            return this.mBarrack;	
        }
        set {
            this.mBarrack = value;
            
            // The null branch writes to every label, so all six must be wired.
            if (this.mBarrack == null) {
                this.labelGold.text = "-";
                this.labelMana.text = "-";
                this.labelDescription.text = "-";
                this.labelPopulation.text = "-";
                this.labelName.text = "-";
                this.labelPrice.text = "-";
                return;
            }
            
            // Description and name both show the barrack type's enum name.
            this.labelDescription.text = this.mBarrack.typeBarrack.ToString();
            this.labelPopulation.text = this.mBarrack.maxPopulation.ToString();
            this.labelName.text = this.mBarrack.typeBarrack.ToString();
            
            MoneyBarrack moneyBarrack = this.mBarrack.GetComponent<MoneyBarrack>();
            if (moneyBarrack != null) {
                // Rates are per second: the amount divided by the barrack's total time, so 10 gold
                // over 5 seconds shows 2.
                float secondFraction = 1.0f / (moneyBarrack.totalTime);
                if (moneyBarrack.amountMoney == 0) {
                    this.labelGold.text = " 0 ";
                }
                else {
                    // The number is turned to text before formatting, so the D2 format does not
                    // pad it and the label shows the plain ToString digits, such as 2.5.
                    this.labelGold.text = string.Format("{0:D2}",
                           (moneyBarrack.amountMoney * secondFraction).ToString());
                }
                
                if (moneyBarrack.amountEnergy == 0) {
                    this.labelMana.text = " 0 ";
                }
                else {
                    this.labelMana.text = string.Format("{0:D2}",
                           (moneyBarrack.amountEnergy * secondFraction).ToString());
                }
            }
            EntityCost cost = this.mBarrack.GetComponent<EntityCost>();
            // Without an EntityCost the price label keeps its previous text.
            if (cost != null) {
                this.labelPrice.text = cost.cost + "";
            }
        }
    }
    
    void Start() {
        this.barrack = this.barrack;
    }
    
    public void ConfigureToolTip(GameObject button) {
        if (button == null) {
            return;
        }
        
        ActionGameConstructBarrack action = button.GetComponent<ActionGameConstructBarrack>();
        if (action == null || action.barrack == null) {
            return;
        }
        
        this.barrack = action.barrack.GetComponent<Barrack>();
    }
}
