/*
 * Cycles the UIRoot scaling through six presets on each press: FixedSizeOnMobiles at 650, 720 and
 * 768, then PixelPerfect at the same heights, and back to the first. option holds the index of the
 * next preset and starts at 0. The manual, minimum and maximum heights are set equal, so the root
 * keeps one fixed height in either mode, and the label names the preset just applied.
 */
using UnityEngine;

public class ActionTestResolution : IAction
{
	protected UIRoot uiroot;
	protected int option;
	public UILabel label;

	void Start()
	{
		uiroot = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIRoot>();
	}

	public override void Act(GameObject agent)
	{
		if(option == 0)
		{
			uiroot.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
			uiroot.manualHeight = 650;
			uiroot.minimumHeight = 650;
			uiroot.maximumHeight = 650;
			label.text = "FixedSizeOnMobiles: 650";
			option = 1;
		}
		else if(option == 1)
		{
			uiroot.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
			uiroot.manualHeight = 720;
			uiroot.minimumHeight = 720;
			uiroot.maximumHeight = 720;
			label.text = "FixedSizeOnMobiles: 720";
			option = 2;
		}
		else if(option == 2)
		{
			uiroot.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
			uiroot.manualHeight = 768;
			uiroot.minimumHeight = 768;
			uiroot.maximumHeight = 768;
			label.text = "FixedSizeOnMobiles: 768";
			option = 3;
		}
		else if(option == 3)
		{
			uiroot.scalingStyle = UIRoot.Scaling.PixelPerfect;
			uiroot.manualHeight = 650;
			uiroot.minimumHeight = 650;
			uiroot.maximumHeight = 650;
			label.text = "PixelPerfect: 650";
			option = 4;
		}
		else if(option == 4)
		{
			uiroot.scalingStyle = UIRoot.Scaling.PixelPerfect;
			uiroot.manualHeight = 720;
			uiroot.minimumHeight = 720;
			uiroot.maximumHeight = 720;
			label.text = "PixelPerfect: 720";
			option = 5;
		}
		else if(option == 5)
		{
			uiroot.scalingStyle = UIRoot.Scaling.PixelPerfect;
			uiroot.manualHeight = 768;
			uiroot.minimumHeight = 768;
			uiroot.maximumHeight = 768;
			label.text = "PixelPerfect: 768";
			option = 0;
		}

		// Resets buttonSelected on the UIOneClickButton, which must sit on this same object.
		GetComponent<UIOneClickButton>().buttonSelected = false;
	}
}
