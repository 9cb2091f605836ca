/*
 * Cancels troop selection: clears the optional button's selected flag, hides the troops panel and
 * has SetAttackPoint unregister its touch event.
 */
using UnityEngine;

public class ActionUnSelectTroops : IAction 
{
    public TroopsPanel troopsPanel;
    protected SetAttackPoint setAttackPoint;
	public UIOneClickButton button;

    public void Start()
    {
        setAttackPoint = GameObject.FindGameObjectWithTag("SceneTouchManager").GetComponent<SetAttackPoint>();
    }

    public override void Act(GameObject agent)
    {
		if (this.button != null) this.button.buttonSelected = false;
		this.troopsPanel.HideTroopsPanel();
        setAttackPoint.RegisterEvent(false);
    }
}
