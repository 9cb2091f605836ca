/*
 * Base for skill upgrades. It reads whether a skill is unlocked from PlayerPrefs and fetches the
 * skill's XML element from a text asset. Elements are cached by name in a static dictionary that
 * every instance shares, and loading a level resets both the cache and the document.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class SkillUpdater : MonoBehaviour
{
	public string internalName;
	
	public TextAsset upgradesDataInfo;
	
	private static Dictionary<string, XmlElement> upgradesDataByName = new Dictionary<string, XmlElement>();
	
	private static XmlDocument doc = new System.Xml.XmlDocument();
	
	public bool IsEnabled()
	{
		// The stored string must read true or false; bool.Parse throws on anything else.
		return bool.Parse(PlayerPrefs.GetString(internalName, "false"));
	}
	
	void OnLevelWasLoaded(int level)
	{
		upgradesDataByName.Clear();
		upgradesDataByName = new Dictionary<string, XmlElement>();
		doc = new XmlDocument();
	}
	
	public System.Xml.XmlElement LoadSkillDataXml()
	{
		XmlElement loadedXml = null;
		
		if (upgradesDataByName.ContainsKey(internalName)) {
			loadedXml = upgradesDataByName[internalName];
			if (loadedXml != null) {
				return loadedXml;
			}
		}
		
		if (upgradesDataInfo == null) {
			Debug.LogError("Can't load upgrades information; upgradesDataInfo is null");
			return loadedXml;
		}
		
		if (string.IsNullOrEmpty(internalName)) {
			return loadedXml;
		}
		// With no resolver, external references in the XML are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(upgradesDataInfo.text);
		// Searches descendants at any depth for an element with the skill's name; the first match
		// wins.
		string xpath = ".//" + internalName;
		loadedXml = doc.SelectSingleNode(xpath) as XmlElement;
		// A missing element is cached as null, which the check above treats as a miss, so the next
		// call parses the text again.
		upgradesDataByName[internalName] = loadedXml;
		return loadedXml;
	}	
}
