// Stands in for NGUI 2's SpringPosition: each frame it springs the object's local (or world)
// position toward `target`; on arrival it snaps there, disables itself and sends
// `callWhenFinished` (with itself) to `eventReceiver`.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mLastReal = -1f;

	void OnEnable()
	{
		mLastReal = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float delta = ignoreTimeScale ? NGUIRealTime.Delta(ref mLastReal) : Time.deltaTime;
		Vector3 pos = worldSpace ? transform.position : transform.localPosition;
		pos = Vector3.Lerp(pos, target, 1f - Mathf.Exp(-strength * delta));
		bool arrived = (target - pos).sqrMagnitude < 0.0001f;
		if (arrived) pos = target;
		if (worldSpace) transform.position = pos;
		else transform.localPosition = pos;

		if (arrived)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Gets or adds the spring on `go` and starts it toward `pos`; callWhenFinished is kept.
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
