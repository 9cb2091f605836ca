/*
 * Toggles music or sound effects. typeSoundButton picks the flag: music is handled on its own, and
 * every other value is treated as effects. On enable it finds the AudioManager by tag and shows or
 * hides the matching sprite to mirror the stored flag. Each Act flips that flag and the sprite
 * together, then clears the button's selected state.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionActivateSounds : IAction
{

    #region - Public Properties -

    public AudioManager audioManager;

    public TypeSoundButton typeSoundButton ;
    public UIOneClickButton uiOneClickButton;
    public UISprite uiSpriteMusic;
    public UISprite uiSpriteFx;
    #endregion

    #region - Inherited methods -

    /// <summary>
    /// Runs on every enable, so the sprite re-syncs if the flag changed while this was inactive;
    /// Act relies on the audioManager found here.
    /// </summary>
    private void OnEnable()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

        if(typeSoundButton == TypeSoundButton.music)
        {
            if(audioManager.isMusicEnabled)
                uiSpriteMusic.enabled= true;
            else
                uiSpriteMusic.enabled=false;
        }
        else
        {
            if(audioManager.isSoundEnabled)
                uiSpriteFx.enabled= true;
            else
                uiSpriteFx.enabled= false;
        }
    }

    public override void Act(GameObject agent)
    {
        if(typeSoundButton == TypeSoundButton.music)
        {
            if(audioManager.isMusicEnabled)
            {
                audioManager.isMusicEnabled=false;
                uiSpriteMusic.enabled= false;
            }
            else
            {
                audioManager.isMusicEnabled=true;
                uiSpriteMusic.enabled=true;
            }
        }
        else
        {
            if(audioManager.isSoundEnabled)
            {
                audioManager.isSoundEnabled=false;
                uiSpriteFx.enabled= false;
            }
            else
            {
                audioManager.isSoundEnabled=true;
                uiSpriteFx.enabled= true;
            }
        }

        uiOneClickButton.buttonSelected = false;
    }

	#endregion
}
