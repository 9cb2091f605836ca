// Stands in for iTween's iTweenPath (the visual path editor's component): a named list of world
// points in the scene; GetPath(name) gives the nodes of the active path of that name
// (case-insensitive, as iTween keys paths), or null when there is none.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in (iTweenPath[])FindObjectsOfType(typeof(iTweenPath)))
			if (string.Equals(p.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
				return p.nodes.ToArray();
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}
