/*
 * Holds when energy covers the spell cost. It also drives the spell sprite: full and white when
 * affordable, otherwise partly filled in its original color.
 */
using UnityEngine;

public class ConditionThrowSpell : ICondition 
{
	public EntityCost costSpell;
	protected ResourceManager resourceManager;
	public UISprite sprite;
	protected Color spriteColorNotFilled;
	protected AudioManager audioManager;
	public AudioClip warningSound;
	protected bool playedSound;
	
	void Start ()
	{
		resourceManager = ResourceManager.GetResourceManager();
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		spriteColorNotFilled = sprite.color;
	}
	
	public override bool Test()
	{
		if(costSpell.cost <= resourceManager.energy)
		{
			sprite.fillAmount = 1f;
			sprite.color = Color.white;
			// The warning sound plays once each time the spell becomes affordable, and playedSound
			// resets when energy falls short again.
			if(!playedSound)
			{
				audioManager.PlayFXAtPoint( warningSound, this.transform.position, 1.0f);
				playedSound = true;
			}
			return true;
		}
		// Example: 25 energy against a cost of 100 fills a quarter of the sprite.
		sprite.fillAmount = resourceManager.energy / costSpell.cost;
		sprite.color = spriteColorNotFilled;
		if(playedSound)
        {
            playedSound = false;
        }
		return false;
	}
}
