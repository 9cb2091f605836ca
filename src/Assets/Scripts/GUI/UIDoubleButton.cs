/*
 * Button that needs two clicks: the first shows the tooltip and, if the condition holds, selects
 * the button and swaps in the confirm sprite; the second, while selected and the condition holds,
 * runs actionOk, restores the sprite and hides the owning menu. Each click plays its own sound.
 */
using UnityEngine;

public class UIDoubleButton : UIOneClickButton 
{
	public GameObject tooltip;
    public SpringMenu uimenu;
    public string previousSpriteName;
    public UISprite spriteToReplace;
    public string confirmSprite;
    public IAction firstClickAction;
    public AudioClip soundFirstClick;
    public AudioClip soundSecondClick;
    void Awake()
    {
        if (spriteToReplace != null)
            previousSpriteName = spriteToReplace.spriteName; 
    }
   	void OnEnable()
	{
		ShowTooltip( false );
	}

	void OnDisable()
	{
	}
	
	protected override void OnClick()
	{
        if (!enabled)
            return;
        
        NotifyOnClick();

		if( Confirm() )
		{
			actionOk.Act(null);
            DeactivateButton();
            if (uimenu != null)
                uimenu.Hide();
			// Play Confirmation sound!
			if( soundSecondClick != null )
			{
                audioManager.PlayFXAtPoint(soundSecondClick, transform.position);
			}
		}
		else
		{
            if (soundFirstClick != null)
            {
                audioManager.PlayFXAtPoint(soundFirstClick, transform.position);
            }
            if(firstClickAction != null)
            {
                firstClickAction.Act(null);
            }
		}
	}

	private bool Confirm()
	{
		// Returns true only when the button was already selected and the condition still holds; if
		// the condition fails then, the button stays selected for a later click.
		if(	!buttonSelected )
		{
			ShowTooltip( true );
			if (reachCondition)
			{
                ActivateButton();
				buttonSelected = true;
			}
			
			return false;
		}
		
		return reachCondition;
	}

    /// <summary>
    /// These overrides replace the base versions without calling them, so imageSprite colour and
    /// cancelObject are left unchanged here.
    /// </summary>
    public override void ActivateButton()
    {
        if(confirmSprite != null && spriteToReplace != null)
        {
            previousSpriteName = spriteToReplace.spriteName;
            spriteToReplace.spriteName = confirmSprite;
            spriteToReplace.MakePixelPerfect();
        }
        ShowTooltip(true);
    }

    public override void DeactivateButton()
    {
        // Unity's equality reports a destroyed component as null, so this skips work when called
        // on a destroyed button.
        if (this != null)
        {
            buttonSelected = false;
            ShowTooltip(false);
            if (spriteToReplace != null)
            {
                spriteToReplace.spriteName = previousSpriteName;
                spriteToReplace.MakePixelPerfect();
            }
        }
    }

    public void ShowTooltip(bool show)
	{
		if( tooltip != null )
		{
			// The message is sent only when the tooltip actually turns on, passing this button so
			// the tooltip can place or fill itself.
			if(tooltip.activeSelf != show)
			{
				tooltip.SetActive( show );
			
				if(show)
					tooltip.SendMessage("ConfigureToolTip",gameObject,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
