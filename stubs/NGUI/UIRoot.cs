// Stands in for NGUI 2's UIRoot: the UI's scaling settings, kept as data (the root's
// transform is not rescaled, so world positions under it stay as the scene sets them).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSizeOnMobiles }

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}
