// Stands in for NGUI 2's UIAnchor: the offset (in screen fractions) that TweenOffset tweens.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;
}
