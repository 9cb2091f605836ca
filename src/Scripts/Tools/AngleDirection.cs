using UnityEngine;

public class AngleDirection
{
	// 1 when targetDir is to the right of forward (seen along up), -1 to the left, 0 straight ahead or behind.
	public static float AngleDir(Vector3 forward, Vector3 targetDir, Vector3 up)
	{
		float dir = Vector3.Dot(Vector3.Cross(forward, targetDir), up);
		if (dir > 0f)
		{
			return 1f;
		}
		if (dir < 0f)
		{
			return -1f;
		}
		return 0f;
	}
}
