using UnityEngine;

/// <summary>
/// Activates a gameObject from the GameObject.SetActive(Boolean value);
/// Dependdent on the shouldActivate it will be activated or deactivated
/// </summary>
public class ActionActivateGameObject : IAction 
{
    /// <summary>
    /// Gameobject that is going to be activate or deactivated
    /// </summary>
    public GameObject gameobj;

    /// <summary>
    /// Determines whether the GameObject has to be activated or deactivated
    /// </summary>
    public bool shouldActivate = true;

    public override void Act(GameObject agent)
    {
        // A missing target makes this action do nothing instead of throwing, so it can stay wired
        // with nothing assigned.
        if (gameobj != null)
        {
            gameobj.SetActive(shouldActivate);
        }
    }
}
