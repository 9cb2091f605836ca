// Stands in for the Unity engine's MonoBehaviour: coroutines (started and stopped by name too), InvokeRepeating,
// CancelInvoke; and the yield instructions WaitForSeconds (scaled time), WaitForEndOfFrame, WaitForFixedUpdate, Coroutine.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;	// live: OnEnable delivered and no OnDisable since

		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = World.CallByName(this, methodName, value, true);
			return r is IEnumerator ? World.StartRoutine(this, (IEnumerator)r, methodName) : null;
		}
		public void StopCoroutine(string methodName) { World.StopRoutines(this, methodName); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }
	}
}
