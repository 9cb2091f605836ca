/*
 * Button that switches between a normal and a cancelling mode, each with its own visual object. In
 * normal mode a click runs actionOk when the condition is met and switches to cancelling mode; in
 * cancelling mode a click runs actionCancel and returns to normal. Enabling the object resets it
 * to normal mode.
 */
using UnityEngine;

public class UICancellableButton : UIOneClickButton
{
    public IAction actionCancel;
    public GameObject objectToShowForCancelling;
    public GameObject objectToShowForNormalState;
    public AudioClip soundClickCancel;

    protected bool isInNormalMode = true;
    
    void OnEnable()
    {
        ShowNormalState();
    }

    protected override void OnClick()
    {
        NotifyOnClick();

        if(isInNormalMode)
        {
            if (reachCondition)
            {
                actionOk.Act(null);
                ShowNormalState(false);
            }
            // The click sound plays in normal mode even when the condition is unmet and nothing
            // else happens.
            if (soundClickButton != null)
            {
                audioManager.PlayFXAtPoint(soundClickButton, transform.position);
            }
        }
        else
        {
            // We are in cancellable mode
            if (actionCancel != null)
                actionCancel.Act(null);

            ShowNormalState(true);
            if (soundClickCancel != null)
            {
                audioManager.PlayFXAtPoint(soundClickCancel, transform.position);
            }
        }
    }

    public override void DeactivateButton()
    {
        // Restores the normal-state visuals but leaves isInNormalMode as it was.
        base.DeactivateButton();
        if (objectToShowForNormalState != null)
            objectToShowForNormalState.SetActive(true);
        if (objectToShowForCancelling != null)
            objectToShowForCancelling.SetActive(false);
    }

    public void ShowNormalState(bool normalStateEnabled = true)
    {
        if (objectToShowForCancelling != null)
            objectToShowForCancelling.SetActive(!normalStateEnabled);
        if(objectToShowForNormalState != null)
            objectToShowForNormalState.SetActive(normalStateEnabled);

        isInNormalMode = normalStateEnabled;
    }

}
