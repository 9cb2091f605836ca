// Stands in for the Unity engine's Component and Behaviour: the owner GameObject, the Unity 4 shortcut properties,
// component lookups and messages forwarded to the GameObject, and Behaviour.enabled with OnEnable/OnDisable.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject != null ? mGameObject.transform : null; } }
		public override string name
		{
			get { return mGameObject != null ? mGameObject.name : base.name; }
			set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
		}
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		// Unity 4 shortcut properties
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return mGameObject != null ? mGameObject.GetComponent<T>() : default(T); }
		public Component GetComponent(Type type) { return mGameObject != null ? mGameObject.GetComponent(type) : null; }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return mGameObject.GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return mGameObject.GetComponentsInChildren(type, includeInactive); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { mGameObject.BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { mGameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { mGameObject.BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { mGameObject.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		// false stops Update/LateUpdate; false->true sends OnEnable, true->false OnDisable (when the object is active)
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				World.EnabledChanged(this);
			}
		}
	}
}
