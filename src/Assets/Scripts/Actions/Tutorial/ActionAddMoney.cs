using UnityEngine;

/// <summary>
/// The action that will  be executed to add the gold we win in tutorial
/// </summary>
public class ActionAddMoney : IAction 
{
	/// <summary>
	/// The resource manager that will be modified after this action be executed
	/// </summary>
	protected ResourceManager resourceManager;

    /// <summary>
    /// The amount of gold to add
    /// </summary>
    public float amount;

    /// <summary>
    /// Cached on enable, so Act needs this component to have been enabled at least once.
    /// </summary>
    void OnEnable()
    {
        resourceManager = ResourceManager.GetResourceManager();
    }

    /// <summary>
    /// Act the specified agent.
    /// This action adds the gold in the gui and in the resourceManager
    /// </summary>
    /// <param name="agent">Agent. Not used in this action</param>
	public override void Act(GameObject agent)
    {
        resourceManager.gold += amount;
    }
}
