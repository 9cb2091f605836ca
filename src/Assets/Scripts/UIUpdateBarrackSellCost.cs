/*
 * Each frame builds a SummaryBarrack from the menu's current barrack and shows its sellCost; with
 * no barrack, the label keeps the last summary's value.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIUpdateBarrackSellCost : MonoBehaviour {

    protected UILabel label;
    public UIBarrackMenu barrackMenu;
    protected SummaryBarrack summaryBarrack;

    // Use this for initialization
    void Start () {
        label = GetComponent<UILabel>();
    }
	
    // Update is called once per frame
    void Update () {
        if (barrackMenu.barrack != null) summaryBarrack = new SummaryBarrack(barrackMenu.barrack);
        if (summaryBarrack != null) label.text = summaryBarrack.sellCost.ToString();
    }
}
