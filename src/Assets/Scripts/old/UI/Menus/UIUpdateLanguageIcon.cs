/*
 * Sets the flag sprite to the name at the current Languages value's index; an index past the
 * array's end leaves the sprite unchanged.
 */
using UnityEngine;
using System;

public class UIUpdateLanguageIcon : MonoBehaviour 
{
	public UISprite flagSprite;
	
	public string[] spriteNamesForLanguages = new string[0];
	
	void OnEnable()
	{
		OnLocalize(Localization.instance);
	}
	
	private void OnLocalize(Localization loc)
	{
		int languageIndex = (int)Enum.Parse(typeof(Languages), loc.currentLanguage);
		
		if (languageIndex < spriteNamesForLanguages.Length)
		{
			flagSprite.spriteName = spriteNamesForLanguages[languageIndex];
		}
	}
}
