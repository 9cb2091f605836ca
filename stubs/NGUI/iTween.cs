// Stands in for iTween (the Unity tweening library), for the calls the game makes: MoveTo along
// a path of points (a Catmull-Rom curve through them, as PointOnPath gives) over `time`
// seconds, eased, in real time when "ignoretimescale" is true; at the end it sends
// "oncomplete" (with "oncompleteparams" if any) to "oncompletetarget" or the moved object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine }
	public enum LoopType { none }

	Vector3[] path;
	float time = 1f;
	EaseType easeType = EaseType.linear;
	bool realTime;
	string onComplete;
	GameObject onCompleteTarget;
	object onCompleteParams;
	float percent;
	float mLastReal = -1f;
	bool stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Moves `target` along args["path"] (a Vector3[] of world points); a new move replaces the
	// one running on the same object.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null || tween.stopped) tween = target.AddComponent<iTween>();
		tween.path = args["path"] as Vector3[];
		tween.time = args["time"] != null ? Convert.ToSingle(args["time"]) : 1f;
		tween.easeType = args["easetype"] != null ? (EaseType)args["easetype"] : EaseType.linear;
		tween.realTime = args["ignoretimescale"] != null && (bool)args["ignoretimescale"];
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
		tween.onCompleteParams = args["oncompleteparams"];
		tween.percent = 0f;
		tween.mLastReal = Time.realtimeSinceStartup;
		tween.enabled = true;
	}

	// Stops and removes every running tween of the scene, without their oncomplete.
	public static void Stop()
	{
		foreach (iTween tween in (iTween[])FindObjectsOfType(typeof(iTween)))
		{
			tween.stopped = true;
			Destroy(tween);
		}
	}

	// The point at `percent` (0..1) of the curve through the path's points; 1 is the last point.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1) return path[0];
		int segments = path.Length - 1;
		float t = Mathf.Clamp01(percent) * segments;
		int i = Mathf.Min(Mathf.FloorToInt(t), segments - 1);
		float u = t - i;
		Vector3 p1 = path[i];
		Vector3 p2 = path[i + 1];
		Vector3 p0 = i > 0 ? path[i - 1] : p1 + (p1 - p2);
		Vector3 p3 = i + 2 < path.Length ? path[i + 2] : p2 + (p2 - p1);
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
			+ (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}

	static float Ease(EaseType type, float t)
	{
		if (type == EaseType.easeInOutSine) return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
		return t;
	}

	void Update()
	{
		if (stopped) return;
		float delta = realTime ? NGUIRealTime.Delta(ref mLastReal) : Time.deltaTime;
		percent = time > 0f ? Mathf.Min(1f, percent + delta / time) : 1f;
		if (path != null && path.Length > 0) transform.position = PointOnPath(path, Ease(easeType, percent));
		if (percent < 1f) return;

		stopped = true;
		Destroy(this);
		if (string.IsNullOrEmpty(onComplete)) return;
		GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
		if (onCompleteParams != null) receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
	}
}
