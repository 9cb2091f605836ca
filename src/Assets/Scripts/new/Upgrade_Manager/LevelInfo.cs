/*
 * Holds one level's data and its XML form. LoadFromXml always reads the progress attributes and,
 * when readAllInfo is true, also the level definition: names, points, description, minimap,
 * successor ids and the TotalTime, InitialGold and Times child elements. SaveToXml writes back
 * only the progress, on a Level element matched by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class LevelInfo
{
	public string internalName = string.Empty;
	public string name = string.Empty;
	public int id;
	public int score;
	public int points = 3;
	
	public bool unlocked;
	public bool completed;
	
	public List<int> successors = new List<int>();
	public string description;
	public string minimap;
	
	public float totalTime;
	public float bestTime;
	
	public float initialGold;
	public float[] times;
	
	public void LoadFromXml(XmlNode node, bool readAllInfo = true)
	{
		if(node == null) return;
		
		// A missing attribute throws on .Value, and malformed text throws a FormatException.
		id = int.Parse(node.Attributes["id"].Value);
		score = int.Parse(node.Attributes["score"].Value);
		unlocked = bool.Parse(node.Attributes["unlocked"].Value);
		completed = bool.Parse(node.Attributes["completed"].Value);
		
		if (node.Attributes["bestTime"] != null)
		{	
			// Unlike the child elements below, this parse and SaveToXml's ToString use the current
			// culture.
			bestTime = float.Parse(node.Attributes["bestTime"].Value);
		}
		else
		{
			bestTime = -1;	
		}
		
		if (readAllInfo)
		{
			internalName = node.Attributes["internalName"].Value;
			name = node.Attributes["name"].Value;
			points = int.Parse(node.Attributes["points"].Value);
			
			description = node.Attributes["description"].Value;
			minimap = node.Attributes["minimap"].Value;
			
			// An empty string adds nothing, and "2,5" adds 2 and 5; entries are appended, so
			// loading the same node twice duplicates them.
			if (!string.IsNullOrEmpty(node.Attributes["successors"].Value))
			{
				string[] successorsString = node.Attributes["successors"].Value.Split(',');
				foreach (string successor in successorsString)
				{
					successors.Add(int.Parse(successor));
				}
			}
			
			totalTime = float.Parse(node["TotalTime"].InnerXml, CultureInfo.InvariantCulture);
			
			initialGold = float.Parse(node["InitialGold"].InnerXml, CultureInfo.InvariantCulture);
			
			// One float per child of Times, in document order.
			XmlNodeList timeNodes = node["Times"].ChildNodes;
			times = new float[timeNodes.Count];
			for (int j = 0; j < timeNodes.Count; j++)
			{
				times[j] = float.Parse(timeNodes[j].InnerXml, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public void SaveToXml(XmlElement root)
	{
		if(root == null) return;
		
		XmlElement element = XMLHelper.GetOrCreateElementWithAttribute(root, root.OwnerDocument, "Level", "id", id.ToString());
		
		element.SetAttribute("score", score.ToString());
		element.SetAttribute("unlocked", unlocked.ToString());
		element.SetAttribute("completed", completed.ToString());
		element.SetAttribute("bestTime", bestTime.ToString());
	}
}
