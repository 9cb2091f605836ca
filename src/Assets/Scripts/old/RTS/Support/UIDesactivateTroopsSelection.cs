/*
 * On click, calls RegisterEvent(false) on the SceneTouchManager's SetAttackPoint and hides its
 * troops panel.
 */
using UnityEngine;

public class UIDesactivateTroopsSelection : MonoBehaviour 
{
	protected SetAttackPoint setAttackPoint;
	
	void Start()
	{
		setAttackPoint = GameObject.FindGameObjectWithTag("SceneTouchManager").GetComponent<SetAttackPoint>();
	}
	
	void OnClick()
	{
		setAttackPoint.RegisterEvent(false);
		setAttackPoint.troopsPanel.HideTroopsPanel();
	}
}
