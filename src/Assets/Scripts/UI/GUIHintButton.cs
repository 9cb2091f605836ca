/*
 * Maps a hint type to a sprite name and a localization key, then applies them to whichever of the
 * sprite and label are wired.
 */
using UnityEngine;

public class GUIHintButton : MonoBehaviour {
	
	public UISprite sprite;
	public UILabel label;

	public void LoadHintType (HintType hintType) {
		// A type the switch does not list keeps an empty sprite name and the advice text.
		string spriteStringToLoad = string.Empty;
		string labelStringToLoad = "HINT_ADVICE";
		
		switch (hintType) {
		case HintType.Advice:
		// Game mechanics and warning hints share the advice look.
		case HintType.GameMechanics:
		case HintType.Warning:
			spriteStringToLoad = "Hint_Advice";
			labelStringToLoad = "HINT_ADVICE";
			break;
		case HintType.Enemy:
			spriteStringToLoad = "Hint_Enemy";
			labelStringToLoad = "HINT_NEW_ENEMY";
			break;
		case HintType.Barrack:
			spriteStringToLoad = "iconBarrack";
			labelStringToLoad = "HINT_NEW_BARRACK";
			break;
		case HintType.Troop:
			spriteStringToLoad = "Hint_Troop";
			labelStringToLoad = "HINT_TROOP";
			break;
		}

		if (this.sprite != null) {
			this.sprite.spriteName = spriteStringToLoad;
			this.sprite.MakePixelPerfect();
		}

		if (this.label != null) {
			this.label.text = Localization.Localize(labelStringToLoad);
		}
	}
}
