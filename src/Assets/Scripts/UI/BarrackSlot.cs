/*
 * Shows a barrack on a slot button by storing its type and, when a sprite is wired, its sprite
 * name. A null barrack changes nothing.
 */
using UnityEngine;

public class BarrackSlot : MonoBehaviour {
    public TypeBarrack typeBarrack;
    public UISprite sprite;
    public UIDoubleButton doubleButton;

    public void LoadBarrack(Barrack barrack) {
        if (barrack != null) {
            this.typeBarrack = barrack.typeBarrack;
            if (this.sprite != null) {
                this.sprite.spriteName = barrack.sprite;
                // The double button is only updated inside the sprite check, so with no sprite it
                // keeps its old name.
                if (this.doubleButton != null) {
                    this.doubleButton.previousSpriteName = barrack.sprite;
                }
                this.sprite.MakePixelPerfect();
            }
        }
    }
}
