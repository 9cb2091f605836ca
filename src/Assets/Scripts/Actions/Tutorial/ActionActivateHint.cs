using UnityEngine;

/// <summary>
/// Activates a hint. The gui manager keeps track of each hint added
/// since only certain amount of hints will be shown
/// </summary>
public class ActionActivateHint : IAction 
{
    /// <summary>
    /// This will communicate to the harry potter wicked cool user guide what has to 
    /// be shown
    /// </summary>
    protected GUIManagerHints guiManagerHints;

    /// <summary>
    /// The GameObject hint
    /// </summary>
    public GameObject hint;

    /// <summary>
    /// Looked up on every enable, so a GUIManagerHints with this tag must exist by then.
    /// </summary>
    void OnEnable()
    {
        guiManagerHints = GameObject.FindGameObjectWithTag("GUIManagerHints").GetComponent<GUIManagerHints>();
    }

    public override void Act(GameObject agent)
    {
        // Only a limited number of hints are shown, so the manager decides whether this one
        // appears.
        guiManagerHints.ShowHint(hint, hintType);
    }

    /// <summary>
    /// The hint type
    /// </summary>
    public HintType hintType;
}
