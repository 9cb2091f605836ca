using UnityEngine;
using System.Collections;

public class ActionDestroyObject : IAction {
	
	public GameObject objectToDestroy;
	/// <summary>
	/// Forces the destruction to wait until the frame ends,
	/// sometimes is necessary to destroy objects in other frame that the current,
	/// to solve some nasty bugs caused by some third parties assets
	/// </summary>
	public bool shouldWaitForEndOfFrame = false;

	/// <summary>
	/// With objectToDestroy unassigned, the agent itself is destroyed, and a null agent leaves
	/// nothing to destroy.
	/// </summary>
	public override void Act(GameObject agent){
        GameObject obj = objectToDestroy;

		// if no specified object to destroy, self destruction
		if(objectToDestroy == null){
			obj = agent;
        }

        if (obj != null) {

            if (shouldWaitForEndOfFrame) {
                // The coroutine belongs to this component. If this component is destroyed or
                // deactivated before the frame ends, the deferred destroy never runs.
                StartCoroutine(DestroyDeferred(obj));
            }
            else {
                Destroy( obj );
            }
        }
	}

    protected IEnumerator DestroyDeferred(GameObject obj) {
        yield return new WaitForEndOfFrame();
        Destroy(obj);
    }
}
