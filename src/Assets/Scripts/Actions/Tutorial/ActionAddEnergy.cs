using UnityEngine;

/// <summary>
/// Add energy.
/// </summary>
public class ActionAddEnergy : IAction
{
    /// <summary>
    /// The amount.
    /// </summary>
	public float amount;

    /// <summary>
    /// Act the specified agent.
    /// </summary>
    /// <param name="agent">Agent.</param>
	public override void Act(GameObject agent)
    {
        // Adds straight to energy rather than through ChangeResources.
        ResourceManager resources = ResourceManager.GetResourceManager();
        resources.energy += amount;
    }
}
