/*
 * Names four kinds of delay: seconds, frames, end of frame, fixed update.
 */
using UnityEngine;

public enum TypeDelay {
	Seconds,
	Frames,
	EndOfFrame,
	FixedUpdate
}
