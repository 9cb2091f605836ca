using UnityEngine;

/// <summary>
/// changed the transform parent the target
/// </summary>
public class ActionReparentTransform : IAction 
{
	/// <summary>
	/// The target to change the parent
	/// </summary>
	public Transform target;

	/// <summary>
	/// The new parent of the target transform
	/// </summary>
	public Transform newParent;

    public override void Act(GameObject agent)
	{
		if(target != null)
		{
			// A null newParent moves the target to the scene root. The world position is kept.
			target.parent = newParent;
		}
    }
}
