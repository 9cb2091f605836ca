/*
 * Passes touched objects on to subscribers: OnMouseDownOverObject calls touchListeners with the
 * object it is given. The static instance is set in Start and cleared on destroy, so it is null
 * until Start runs. Start also tags this object and, if no selection collider was assigned, finds
 * one by tag.
 */
using UnityEngine;

public class SceneTouchManager : MonoBehaviour
{
	public const string TOUCH_MANAGER_TAG = "SceneTouchManager";

	public delegate void OnGameObjectTouched(GameObject go);

	public OnGameObjectTouched touchListeners;


	public GameObject selectionCollider;

	protected static SceneTouchManager mInstance;

	public static SceneTouchManager instance
	{
		get {return mInstance;}
	}

	// Use this for initialization
	void Start () 
	{
		mInstance = this;
		this.gameObject.tag = TOUCH_MANAGER_TAG;

		if(selectionCollider == null)
		{
			selectionCollider = GameObject.FindGameObjectWithTag("SelectionCollider");
		}
	}

	public void OnMouseDownOverObject(GameObject go)
	{
		if(touchListeners != null)
		{
			touchListeners(go);
		}
	}

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}
}
