/*
 * Toggles a sign over an empty barrack slot on each Act. One call creates it under the slot, adds
 * a DestroyOnClick watching the slot and enables Update to keep it placed; the next call destroys
 * it.
 */
using UnityEngine;

public class GUIAttachSignToEmptyBarrackSlot : IAction
{
    public GameObject prefabSign;
    public GameObject emptyBarrackSlot;

    protected GameObject signObject = null;
    protected bool isActive = false;

    public float yOffset = 5;
    // Use this for initialization
    void Start () {
        // Update stays off until Act creates a sign.
        this.enabled = false;
    }
	
    // Update is called once per frame
    void Update () {
        if (this.signObject == null) {
            // the sign went with the tap on its slot (DestroyOnClick)
            this.enabled = false;
            return;
        }
        // With yOffset 5 the sign sits 2.5 units along the slot's up axis and 5 units along the
        // camera's up axis from the slot.
        this.signObject.transform.position = emptyBarrackSlot.transform.position + 
                        emptyBarrackSlot.transform.up * this.yOffset * 0.5f +
                        Camera.main.transform.up * this.yOffset;
    }
    
    public override void Act(GameObject agent) {
        // If a tap already removed the sign, isActive is still true, so the next call only resets
        // it and the call after that creates a new sign.
        this.isActive = !this.isActive;
        if (this.isActive) {
            this.signObject = GameObjectUtils.Instantiate(this.prefabSign, false, this.emptyBarrackSlot.transform);
            this.signObject.transform.localPosition = Vector3.zero;
            this.signObject.SetActive(true);
            this.enabled = true;
            
            DestroyOnClick destroyOnClick = 
                this.signObject.AddComponent<DestroyOnClick>();
            
            destroyOnClick.objectToClick = this.emptyBarrackSlot;
            destroyOnClick.objectToDestroy = this.signObject;
            destroyOnClick.Reset();
        }
        else if (this.signObject != null) {
            Destroy(this.signObject);
            this.enabled = false;
        }
    }
}
