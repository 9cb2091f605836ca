/*
 * Draws one construction slot. Each frame, the sprite fill follows currentConstructTime over
 * totalConstructTime and stays gray until the ratio reaches 1. A click toggles an optional spring
 * menu. Opening the menu broadcasts OnClickInOtherButton through the 2D camera so other slot
 * buttons close theirs.
 */
using UnityEngine;

public class ButtonSlotTroop : MonoBehaviour {
    public SpringMenu springMenu;
    protected Camera cameraGUI;
    public UISprite sprite;
    public TroopInConstruct troopInConstruct;

    private void Awake() {
        // The menu starts inactive and is activated only when first opened by a click.
        if( springMenu !=  null ) {
            springMenu.gameObject.SetActive(false);
        }
        cameraGUI = GameObject.FindGameObjectWithTag("Camera2d").GetComponent<Camera>();
    }

    private void Update() {
        if( troopInConstruct != null ) {
            float amount = troopInConstruct.currentConstructTime / troopInConstruct.totalConstructTime;
            sprite.fillAmount = amount;
            if( amount < 1 ) {
                sprite.color = Color.gray;
            } else {
                sprite.color = Color.white;
            }
        }
    }

    private void OnClick() {
        if( springMenu != null ) {
            if( springMenu.IsHidden ) {
                springMenu.gameObject.SetActive( true );
                springMenu.Show();
                // The broadcast also reaches this button, and OnClickInOtherButton ignores its own
                // object.
                cameraGUI.BroadcastMessage( "OnClickInOtherButton", gameObject );
            } else {
                // Null matches neither guard in OnClickInOtherButton, so the open menu is hidden.
                OnClickInOtherButton(null);
            }
        }
    }

    public void OnClickInOtherButton( GameObject buttonObject ) {
        if( buttonObject != gameObject ) {
            UIDoubleButton[] doubleButtons = gameObject.GetComponentsInChildren<UIDoubleButton>();
            foreach( UIDoubleButton button in doubleButtons ) {
                // A click on one of this button's own UIDoubleButton children keeps its menu open.
                if( button.gameObject == buttonObject) {
                    return;
                }
            }
            if( springMenu != null ) {
                springMenu.Hide();
            }
        }
    }

}
