/*
 * Tweens a sibling UIAnchor's relativeOffset linearly from from to to; with no UIAnchor, the
 * offset reads as zero and writes are dropped.
 */
using UnityEngine;

/// <summary>
/// Tween the anchor's relative offset.
/// </summary>

[AddComponentMenu("NGUI/Tween/Offset")]
public class TweenOffset : UITweener
{
	public Vector2 from;
	public Vector2 to;

	Transform mTrans;
	UIAnchor mAnchor;
	
	public Vector2 offset
	{
		get
		{
			if (mAnchor != null) return mAnchor.relativeOffset;
			return Vector2.zero;
		}
		set
		{
			if (mAnchor != null)
				mAnchor.relativeOffset = value;
		}
	}

	void Awake () { mAnchor = GetComponent<UIAnchor>(); }

	protected override void OnUpdate (float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }
	
	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenOffset Begin (GameObject go, float duration, Vector2 offset)
	{
		// Begin starts from the anchor's current offset; a duration of zero or less jumps straight
		// to the end value and disables the tween.
		TweenOffset comp = UITweener.Begin<TweenOffset>(go, duration);
		comp.from = comp.offset;
		comp.to = offset;
		
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
