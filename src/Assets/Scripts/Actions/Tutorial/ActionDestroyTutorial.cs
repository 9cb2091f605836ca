using UnityEngine;


/// <summary>
/// Action that destroys the GuiTutorial.
/// Since we inject the tutorial in every scene we want to make sure the type of
/// troops are deblocked when we want it to be so
/// </summary>
public class ActionDestroyTutorial : IAction 
{
	public GameObject guiTutorial;

	public override void Act(GameObject agent)
	{
		// Unity's Destroy takes effect at the end of the current frame.
		Destroy(guiTutorial);
	}
}
