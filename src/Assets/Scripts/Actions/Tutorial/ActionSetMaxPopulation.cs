/*
 * Sets maxPopulation on the Barrack of a Barrack-tagged object and can also open its menu; it does
 * nothing when no such object or component is found.
 */
using UnityEngine;

public class ActionSetMaxPopulation : IAction
{
    public bool openMenu;
	public int maxPopulation = 4;

    public override void Act(GameObject agent)
	{
		GameObject goBarrack = GameObject.FindGameObjectWithTag("Barrack");
		if(goBarrack != null)
		{
			Barrack barrack = goBarrack.GetComponent<Barrack>();
			if(barrack == null)
            {
                return;
            }
            barrack.maxPopulation = maxPopulation;

            if (openMenu)
            {
                barrack.ShowMenu();
            }
        }
    }
}
