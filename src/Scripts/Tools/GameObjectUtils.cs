using UnityEngine;

public class GameObjectUtils
{
	public static GameObject Instantiate(GameObject prefab)
	{
		return Object.Instantiate(prefab) as GameObject;
	}

	// Instantiates prefab and puts the copy under parent (none when null).
	// keepLocalTransform true: the copy takes the prefab's local position, rotation and scale under the parent;
	// false: it keeps its world pose, as a plain "transform.parent =" does, and the caller places it.
	public static GameObject Instantiate(GameObject prefab, bool keepLocalTransform, Transform parent)
	{
		GameObject copy = Object.Instantiate(prefab) as GameObject;
		if (parent != null)
		{
			copy.transform.parent = parent;
			if (keepLocalTransform)
			{
				copy.transform.localPosition = prefab.transform.localPosition;
				copy.transform.localRotation = prefab.transform.localRotation;
				copy.transform.localScale = prefab.transform.localScale;
			}
		}
		return copy;
	}
}
