// Stands in for the Unity engine's Component and Behaviour: the owner GameObject, the Unity 4 shortcut properties,
// component lookups and messages forwarded to the GameObject, and Behaviour.enabled with OnEnable/OnDisable.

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

		// Unity 4 shortcut properties
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() { return mGameObject != null ? mGameObject.GetComponent<T>() : default(T); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object parameter) { mGameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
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
