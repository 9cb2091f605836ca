/*
 * Puts a sign on each slot button at start. A click on any button hides the signs of every sibling
 * carrying this component, the clicked one included.
 */
using UnityEngine;
	
public class GUIAttachSignToSlotButton : MonoBehaviour
{
    public GameObject prefabSign;
    public Vector3 relativePosition;
    protected GameObject sign = null;

	// Use this for initialization
	void Start () {
        this.sign = GameObjectUtils.Instantiate(this.prefabSign, true, this.transform);
        this.sign.transform.localPosition = this.relativePosition;
	}
    
    void OnClick() {
        // Only the parent's direct children are searched, so the buttons must share a parent.
        for (int i = 0; i < this.transform.parent.childCount; ++i) {
            GUIAttachSignToSlotButton signOnSlotButton = 
                    this.transform.parent.GetChild(i).GetComponent<GUIAttachSignToSlotButton>();
			
            if (signOnSlotButton != null) {
                signOnSlotButton.sign.SetActive(false);
            }
        }
    }
}
