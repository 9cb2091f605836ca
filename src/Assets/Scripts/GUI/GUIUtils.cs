/*
 * Draws a solid-coloured rectangle by creating, drawing and destroying a temporary 1x1 texture on
 * each call.
 */
using UnityEngine;

public class GUIUtils
{
	public static void DrawQuad( Rect position, Color color )
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, color);
		texture.Apply();
		GUI.DrawTexture(position, texture);
		Object.Destroy(texture);
	}
}
