// Stands in for the Unity engine's GameObject: name, tag, layer, active state, components searched by type
// (subclasses match), tag lookups over active scene objects, SendMessage and BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isAsset;		// a prefab root made by Host.CreatePrefab: it and its children live outside the scene
		internal bool keepOnLoad;	// DontDestroyOnLoad
		Transform mTransform;
		bool mActiveSelf = true;
		/// <summary>
		/// This stub accepts any int; Unity rejects layers outside 0..31 with an error.
		/// </summary>
		public int layer;
		string mTag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			World.Attach(this, mTransform);
			World.objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// This stub accepts any string; Unity throws when the tag is not defined in the tag
		/// manager.
		/// </summary>
		public string tag { get { return mTag; } set { mTag = value; } }

		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = mTransform; t != null; t = t.parent)
					if (!t.gameObject.mActiveSelf) return false;
				return true;
			}
		}
		// Activation cascades down the tree: Awake (first time) and OnEnable; deactivation sends OnDisable and stops coroutines.
		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool was = World.IsLive(this);
			mActiveSelf = value;
			bool now = World.IsLive(this);
			if (was != now)
			{
				if (now) World.Activate(this);
				else World.Deactivate(this);
			}
		}
		internal void SetActiveRaw(bool value) { mActiveSelf = value; }

		// ---- components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			World.Attach(this, c);
			if (World.IsLive(this)) World.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			List<Component> list = new List<Component>();
			Collect(typeof(T), false, list, true);
			return list.Count > 0 ? (T)(object)list[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(typeof(T), includeInactive, list, false);
			T[] a = new T[list.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)(object)list[i];
			return a;
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list, false);
			Array a = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
			return (Component[])a;
		}
		// depth first, this object included; inactive objects skipped unless asked
		bool Collect(Type type, bool includeInactive, List<Component> list, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return false;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.mDestroyed)
				{
					list.Add(c);
					if (firstOnly) return true;
				}
			foreach (Transform child in mTransform.children)
				if (child.gameObject.Collect(type, includeInactive, list, firstOnly) && firstOnly) return true;
			return false;
		}

		// Unity 4 shortcut properties
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// ---- messages (any access level; a zero-parameter receiver is still called when a value is given)
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && World.Message(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Broadcast(methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		bool Broadcast(string methodName, object parameter)
		{
			if (mDestroyed || !mActiveSelf) return false;
			bool received = World.Message(this, methodName, parameter);
			foreach (Transform child in mTransform.children.ToArray())
				received |= child.gameObject.Broadcast(methodName, parameter);
			return received;
		}

		// ---- scene queries: active scene objects only
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no live object carries gives null in this stub; Unity throws instead when
			// the tag itself is undefined.
			foreach (GameObject go in World.objects)
				if (go.mTag == tag && World.IsLive(go)) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in World.objects)
				if (go.mTag == tag && World.IsLive(go)) list.Add(go);
			return list.ToArray();
		}
	}
}
