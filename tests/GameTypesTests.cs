using UnityEngine;
using Xunit;

// The game's helpers, as its units use them: arrows and bolts (BallisticVelocity), troops gathering round a
// target (AngleDir).
public class GameTypesTests
{
	/// <summary>
	/// Gives the closest approach rather than the end point, so an arc that passes through the
	/// target and falls on past still counts as a hit.
	/// </summary>
	static Vector3 Fly(Vector3 from, Vector3 velocity, Vector3 to)
	{
		// Steps the flight under Physics.gravity and returns the point closest to the target.
		Vector3 p = from, best = from;
		// 20000 steps of 0.0005 s simulate 10 s of flight, which is long enough for both the low
		// and the high arc.
		for (int i = 0; i < 20000; i++)
		{
			float dt = 0.0005f;
			// This is the exact step for constant acceleration, so the only error left comes from
			// sampling the closest point every 0.5 ms.
			p += velocity * dt + Physics.gravity * (0.5f * dt * dt);
			velocity += Physics.gravity * dt;
			if ((p - to).sqrMagnitude < (best - to).sqrMagnitude) best = p;
		}
		return best;
	}

	[Fact]
	public void BallisticVelocityHitsTargetOnBothArcsAndRefusesOutOfReach()
	{
		Vector3 from = new Vector3(0f, 1f, 0f), to = new Vector3(20f, 3f, 10f);
		bool valid;
		Vector3 low = BallisticUtils.BallisticVelocity(from, to, 25f, out valid, false);
		Assert.True(valid);
		Vector3 high = BallisticUtils.BallisticVelocity(from, to, 25f, out valid, true);
		Assert.True(valid);
		// The low arc keeps exactly the speed that was asked for.
		Assert.Equal(25f, low.magnitude, 2);
		Assert.True(high.y > low.y);
		Assert.True(Vector3.Distance(Fly(from, low, to), to) < 0.05f);
		Assert.True(Vector3.Distance(Fly(from, high, to), to) < 0.05f);

		// At 10 units per second no arc reaches a point 200 units away, so valid must come back
		// false.
		BallisticUtils.BallisticVelocity(from, new Vector3(200f, 0f, 0f), 10f, out valid, false);
		Assert.False(valid);
	}

	[Fact]
	public void AngleDirIsPlusOneRightMinusOneLeftZeroAhead()
	{
		Assert.Equal(1, (int)AngleDirection.AngleDir(Vector3.forward, new Vector3(1f, 0f, 1f), Vector3.up));
		Assert.Equal(-1, (int)AngleDirection.AngleDir(Vector3.forward, new Vector3(-1f, 0f, 1f), Vector3.up));
		Assert.Equal(0, (int)AngleDirection.AngleDir(Vector3.forward, Vector3.forward * 3f, Vector3.up));
	}
}
