/*
 * Mirrors Localization's current language as a Languages value. Start must run before
 * CycleLanguage, which swaps enum values 0 and 1 and writes the name back.
 */
using UnityEngine;
using System;

public class SelectLanguage : MonoBehaviour 
{
	protected Languages language;
	
	void Start()
	{
		language = (Languages) Enum.Parse(typeof(Languages), Localization.instance.currentLanguage);
	}
	
	public void SetLanguage(string lang)
	{
		Localization.instance.currentLanguage = lang;
	}
	
	public Languages CycleLanguage()
	{
		language = (Languages)Enum.ToObject(typeof(Languages),((int)language + 1)  % 2);
		Localization.instance.currentLanguage = language.ToString();
		return language;
	}
}
