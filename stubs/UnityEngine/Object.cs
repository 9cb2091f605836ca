// Stands in for the Unity engine's UnityEngine.Object: fake null after Destroy, deferred Destroy, DestroyImmediate,
// Instantiate (deep clone of a GameObject hierarchy) and FindObjectOfType(s). Written from the callers and Unity's documentation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		internal int mId = ++sNextId;
		internal bool mDestroyed;	// really gone: compares equal to null
		internal bool mDoomed;		// Destroy() called, goes at the end of the frame; gets no more callbacks
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && mDestroyed); }
		public override int GetHashCode() { return mId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Goes at the end of the frame (after t seconds of scaled time when t > 0): OnDisable, OnDestroy, then fake null.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			World.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			World.DestroyNow(obj);
		}

		// Clones the GameObject (or the component's GameObject) with its hierarchy; Awake and OnEnable run inside the call.
		public static Object Instantiate(Object original)
		{
			return World.Clone(original, false, Vector3.zero, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return World.Clone(original, true, position, rotation);
		}

		// Active scene objects only; the array's runtime type is the asked type's array (as T[] works).
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in World.FindObjects(type, true)) return o;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = World.FindObjects(type, false);
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		// the object's whole tree stays when a level is loaded (Host.Reset still clears it)
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}
}
