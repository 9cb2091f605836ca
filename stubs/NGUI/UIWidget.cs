// Stands in for NGUI 2's widgets (UIWidget, UILabel, UISprite, UITexture): they hold what
// the game shows (text, tint, sprite name, fill, texture); nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	// NGUI snaps the widget to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		transform.localPosition = pos;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;

	float mFillAmount = 1f;
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
