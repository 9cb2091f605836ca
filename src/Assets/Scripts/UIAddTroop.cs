/*
 * Runs AddTroops on each click that confirmClick approves; here confirmClick returns true, so
 * every click proceeds.
 */
using UnityEngine;

public class UIAddTroop : MonoBehaviour {

    public UIBarrackMenu parentBarrackMenu;
    protected bool confirm = false;

    private void OnClick() {
        if( confirmClick() ) {
            AddTroops();
        }
    }

    public bool confirmClick() {
        return true;
    }

    public void AddTroops() {
    }
}
