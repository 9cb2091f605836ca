/*
 * Tracks a two-step confirmation: the first confirmClick tints the child sprite green and returns
 * false, and later calls return true.
 */
using UnityEngine;

public class UISellBarrack : MonoBehaviour {
    public UIBarrackMenu parentBarrackMenu;
    protected bool confirm = false;

    private void OnClick() {
    }

    private void OnTooltip() {
    }

    public bool confirmClick() {
        if( !confirm ) {
            UISprite button = gameObject.GetComponentInChildren<UISprite>();
            button.color = Color.green; // Confirmo
            confirm = true;
            return false;
        }
        return true;
    }
}
