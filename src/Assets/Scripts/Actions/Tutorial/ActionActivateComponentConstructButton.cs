using UnityEngine;

/// <summary>
/// This action will activate component construct button of the barrack and goblin hut
/// when they are shown. This activates a feedback help to the player in the tutorial.
/// Showing the player that he has to click those buttons in order to continue 
/// </summary>
public class ActionActivateComponentConstructButton : MonoBehaviour
{
	public TweenColor tweenColorButtonBarrack;
	public UISprite spriteButtonBarrack;

	public TweenColor tweenColorButtonGoblin;
	public UISprite spriteButtonGoblin;

	void OnEnable()
	{
		if(tweenColorButtonBarrack != null)
		{
			tweenColorButtonBarrack.enabled = true;
		}

		if(tweenColorButtonGoblin != null)
		{
			tweenColorButtonGoblin.enabled = true;
		}
	}

	/// <summary>
	/// Stops the colour tweens, then resets the sprites to white so they do not keep a mid-tween
	/// tint. Each sprite must be assigned whenever its tween is.
	/// </summary>
	void OnDisable()
	{
		if(tweenColorButtonBarrack != null)
		{
			tweenColorButtonBarrack.enabled = false;
			spriteButtonBarrack.color = Color.white;
		}
		
		if(tweenColorButtonGoblin != null)
		{
			tweenColorButtonGoblin.enabled = false;
			spriteButtonGoblin.color = Color.white;
		}
	}
}
