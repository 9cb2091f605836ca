/*
 * Takes one construction slot away from the first object tagged Barrack and gives it back when a
 * listed tutorial step activates. Update polls each frame until that barrack exists, and any
 * callback from the listed steps ends this component.
 */
using UnityEngine;
	
public class GUIBlockSlots : MonoBehaviour
{
    public Barrack barrack = null;
    public GUIStepTutorial stepActivateBlock = null;
    public GUIStepTutorial[] stepsDeactivateBlock = null;

	// Use this for initialization
	void Start () {
        foreach (GUIStepTutorial stepTutorial in this.stepsDeactivateBlock) {
            stepTutorial.listeners += new GUIStepTutorial.OnStepActivate(OnDesactivateStep);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (this.barrack == null) {
            GameObject barrackObj = GameObject.FindGameObjectWithTag("Barrack");
            if (barrackObj != null) {
                this.barrack = barrackObj.GetComponent<Barrack>();
                this.OnActivateStep();
            }
        }
	}
	
    private void OnActivateStep() {
        // Removes the last entry, so the list must not be empty when the barrack is found.
        this.barrack.troopsInConstruct.RemoveAt(this.barrack.troopsInConstruct.Count - 1);
    }

    private void OnDesactivateStep(bool activate) {
        if (activate) {
            this.barrack.troopsInConstruct.Add(new TroopInConstruct());
        }

        // Unsubscribes from every step and destroys only this component, so a slot is given back
        // at most once; a callback with false ends it without giving one back.
        foreach (GUIStepTutorial stepTutorial in this.stepsDeactivateBlock) {
            stepTutorial.listeners -= new GUIStepTutorial.OnStepActivate(OnDesactivateStep);
        }
        Destroy(this);
    }
}
