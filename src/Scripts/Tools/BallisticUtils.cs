using UnityEngine;

public class BallisticUtils
{
	// The launch velocity of magnitude speed that carries a body from "from" to "to" under Physics.gravity,
	// on the high or the low arc. isValid is false when the target is out of reach at that speed.
	public static Vector3 BallisticVelocity(Vector3 from, Vector3 to, float speed, out bool isValid, bool useHighAngle)
	{
		Vector3 direction = to - from;
		float g = Physics.gravity.magnitude;
		Vector3 up = g > 0f ? -Physics.gravity / g : Vector3.up;
		float y = Vector3.Dot(direction, up);
		Vector3 horizontal = direction - up * y;
		float x = horizontal.magnitude;
		Vector3 horizontalDir = x > 0.0001f ? horizontal / x : Vector3.zero;

		float speed2 = speed * speed;
		float discriminant = speed2 * speed2 - g * (g * x * x + 2f * y * speed2);
		if (discriminant < 0f || speed <= 0f)
		{
			isValid = false;
			return direction.normalized * speed;
		}
		isValid = true;
		float root = Mathf.Sqrt(discriminant);
		float angle = Mathf.Atan2(useHighAngle ? speed2 + root : speed2 - root, g * x);
		return horizontalDir * (speed * Mathf.Cos(angle)) + up * (speed * Mathf.Sin(angle));
	}
}
