/*
 * Destroys a chosen object when the scene's touch manager reports that the click object was
 * touched; both objects default to this GameObject. The handler is subscribed in Reset and removed
 * after the destroy or when this component goes away.
 */
using UnityEngine;

public class DestroyOnClick : MonoBehaviour {
	public GameObject objectToDestroy;
	public GameObject objectToClick;
	protected SceneTouchManager touchManager;
	// Use this for initialization
	void Start () {
		Reset ();
	}
	
	public void Reset() {
		if (objectToClick == null) {
			objectToClick = gameObject;
		}
		if (objectToDestroy == null) {
			objectToDestroy = gameObject;
		}
		GameObject go = GameObject.FindGameObjectWithTag("SceneTouchManager");
		if (go != null) {
			touchManager = go.GetComponent<SceneTouchManager>();
			if (touchManager != null) {
				// Removing the handler first keeps a repeated Reset call from subscribing it
				// twice.
				touchManager.touchListeners -= OnGameObjectTouched;
				touchManager.touchListeners += OnGameObjectTouched;
			}
		}
	}
	void OnDestroy() {
		if (touchManager != null) {
			touchManager.touchListeners -= OnGameObjectTouched;
		}
	}
	public void OnGameObjectTouched(GameObject go) {
		if(go == objectToClick ) {
			if (objectToDestroy != null) {
				Destroy(objectToDestroy);
				if (touchManager != null) {
					touchManager.touchListeners -= OnGameObjectTouched;
				}
			}
		}
	}
}
