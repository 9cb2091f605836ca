using UnityEngine;

/// <summary>
/// This action closes the hint/poster of the tutorial
/// </summary>
public class ActionCloseTutorialHint : IAction 
{
    /// <summary>
    /// The hint, a gameObject that contains important information to the
    /// user to continue the game
    /// </summary>
    public GameObject hint;

    /// <summary>
    /// The parent of the other gui: resources and pause button
    /// </summary>
    public GameObject inGameGUIParent;
    public GameObject pauseButtonObject;

    /// <summary>
    /// This will communicate to the harry potter wicked cool user guide what has to 
    /// be shown
    /// </summary>
    protected GUIManagerHints guiManagerHints;

    void Start()
    {
        // Looked up once at Start, so a GUIManagerHints with this tag must already be in the
        // scene.
        guiManagerHints = GameObject.FindGameObjectWithTag("GUIManagerHints").GetComponent<GUIManagerHints>();
    }

    public override void Act(GameObject agent)
    {
        // Both GUI objects must be assigned; unlike the hint, they are used without a null check.
        inGameGUIParent.SetActive(true);
        pauseButtonObject.SetActive(true);

        PauseInGame.Resume();
        guiManagerHints.RemoveHint(hint);
    }
}
