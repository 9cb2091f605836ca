/*
 * Puts a sign under this object and ties its visibility to a tutorial step. Start builds the sign
 * hidden and subscribes to the step, and each step callback shows it on true and hides it on
 * false.
 */
using UnityEngine;
	
public class GUIAttachSignToConstructMenu : MonoBehaviour
{
    public GameObject prefabSign;
    public Vector3 relativePosition;
    public GUIStepTutorial stepTutorial = null;
    public bool stepActivate = false;
    
    protected GameObject sign = null;
    
    void Start() {
        if (this.stepTutorial != null) {
		
            this.sign = GameObjectUtils.Instantiate(this.prefabSign, true, this.transform);
            this.sign.transform.localPosition = this.relativePosition;
            this.sign.SetActive(false);
        
            this.stepTutorial.listeners += new GUIStepTutorial.OnStepActivate(OnStepActivate);
        }
    }

    /// <summary>
    /// Relies on Start having created the sign, which only happens when stepTutorial was set.
    /// </summary>
    public void OnStepActivate(bool activate) {
        if (activate) {
            this.sign.SetActive(true);
        }
        else {
            this.sign.SetActive(false);
        }
    }
}
