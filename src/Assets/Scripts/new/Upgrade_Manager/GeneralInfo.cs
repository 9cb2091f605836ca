/*
 * Name, description and level, with the PlayerPrefs key the level is stored under.
 */
using UnityEngine;

public class GeneralInfo : MonoBehaviour 
{
	public string nameInGame;
	public string description;
	
	public int level;
	
	public string namePlayerPref;
	
}
