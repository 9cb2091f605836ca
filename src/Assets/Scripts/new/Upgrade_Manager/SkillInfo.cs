/*
 * A skill's display name, description, current level and maximum level.
 */
using UnityEngine;

public class SkillInfo : MonoBehaviour 
{
	public string skillGameName;
	public string description;
	
	public int level;
	public int maxLevel;
}
