/*
 * Two choices for a sound button's kind: music or fx.
 */
using UnityEngine;

public enum TypeSoundButton {
	music,
	fx
}
