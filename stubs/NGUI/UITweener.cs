// Stands in for NGUI 2's UITweener, the base of the tweens: while enabled it moves a factor
// 0..1 over `duration` (after `delay`), forward or backward, in real time when ignoreTimeScale
// is set (the default, so tweens run while the game is paused); at the end of a one-shot run it
// sends `callWhenFinished` to `eventReceiver` and disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	float mDirection = 1f;
	bool mStarted = false;
	float mDelayLeft = 0f;
	float mLastReal = -1f;

	protected void OnEnable()
	{
		mLastReal = Time.realtimeSinceStartup;
	}

	protected void Update()
	{
		float delta = ignoreTimeScale ? NGUIRealTime.Delta(ref mLastReal) : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? delta / duration : 2f) * mDirection;

		if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			// the receiver may have played it again the other way
			if ((mFactor == 1f && mDirection > 0f) || (mFactor == 0f && mDirection < 0f))
				enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Plays from the current factor toward the end (forward) or the start (backward).
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction; the delay counts again.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		UITweener tw = comp;
		tw.mStarted = false;
		tw.mFactor = 0f;
		tw.mDirection = 1f;
		tw.duration = duration;
		tw.eventReceiver = null;
		tw.callWhenFinished = null;
		tw.enabled = true;
		return comp;
	}
}
