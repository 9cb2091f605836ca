/*
 * Opens the barrack menu by calling Barrack.OnClick, finding the Barrack-tagged barrack on enable
 * when none was assigned.
 */
using UnityEngine;

/// <summary>
/// Shows the barrack menu
/// </summary>
public class ActionTutorialShowBarrackMenu : IAction 
{
    public Barrack barrack;

    void OnEnable()
    {
        if(barrack == null)
        {
            barrack = GameObject.FindGameObjectWithTag("Barrack").GetComponent<Barrack>();
        }
    }

    public override void Act(GameObject agent)
	{
		barrack.OnClick();
	}
}
