using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIUpdateBarrackSellCost : MonoBehaviour {

    protected UILabel label;
    public UIBarrackMenu barrackMenu;
    protected SummaryBarrack summaryBarrack;

    // Use this for initialization
    void Start () {
        label = GetComponent<UILabel>();
        summaryBarrack = new SummaryBarrack(barrackMenu.barrack);
    }
	
    // Update is called once per frame
    void Update () {
        label.text = summaryBarrack.sellCost.ToString();
    }
}
