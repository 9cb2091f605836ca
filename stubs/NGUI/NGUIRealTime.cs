// Stand-in helper for the NGUI 2 / iTween packages: unscaled frame time, as NGUI's
// "ignore time scale" components measure it with Time.realtimeSinceStartup.
using UnityEngine;

internal static class NGUIRealTime
{
	// Unscaled seconds since the previous call for this holder (0 on the first call).
	public static float Delta(ref float last)
	{
		float now = Time.realtimeSinceStartup;
		float delta = last < 0f ? 0f : now - last;
		last = now;
		return delta < 0f ? 0f : delta;
	}
}
