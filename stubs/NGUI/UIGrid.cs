// Stands in for NGUI 2's UIGrid: each time it is enabled it lays its active children out in a row, cellWidth apart
// from its own origin, so a menu that fills it before it opens shows them side by side.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	void OnEnable()
	{
		for (int i = 0, cell = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * cell++, 0f, child.localPosition.z);
		}
	}
}
