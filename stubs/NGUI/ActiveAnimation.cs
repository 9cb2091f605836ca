// Stands in for NGUI 2's ActiveAnimation and its AnimationOrTween.Direction: plays a legacy
// Animation's default clip in real time, so it runs while the game is paused (the game only
// plays forward).
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Forward = 1 }
}

public class ActiveAnimation : MonoBehaviour
{
	Animation mAnim;
	float mLastReal = -1f;

	/// <summary>
	/// The direction is ignored here; NGUI's ActiveAnimation can also play in reverse.
	/// </summary>
	public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
	{
		if (anim == null) return null;
		ActiveAnimation active = anim.GetComponent<ActiveAnimation>();
		if (active == null) active = anim.gameObject.AddComponent<ActiveAnimation>();
		active.mAnim = anim;
		active.mLastReal = Time.realtimeSinceStartup;
		active.enabled = true;
		anim.Play();
		return active;
	}

	// The engine moves the states by scaled time: add what real time adds on top.
	void Update()
	{
		float extra = NGUIRealTime.Delta(ref mLastReal) - Time.deltaTime;
		bool playing = false;
		if (mAnim != null)
		{
			foreach (AnimationState state in mAnim)
			{
				if (!state.enabled) continue;
				state.time += extra * state.speed;
				playing = true;
			}
		}
		if (!playing) enabled = false;
	}
}
