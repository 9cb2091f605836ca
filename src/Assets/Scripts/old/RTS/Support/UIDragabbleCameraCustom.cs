/*
 * Turns drags of a UI camera into movement of a parent object: each frame, any local move of the
 * camera is undone and its X and Y change moves the parent along world X and Z, clamped around
 * initialPosition.
 */
using UnityEngine;

public class UIDragabbleCameraCustom : MonoBehaviour 
{
	public Vector3 initialPosition;
	/// <summary>
	/// range[0] limits movement below initialPosition on X and Z (as x and y), and range[1] limits
	/// movement above; both entries must exist.
	/// </summary>
	public Vector2[] range = new Vector2[2];
	
	protected Vector3 oldPosition;
	
	public UICamera cameraScene;
	public GameObject parentCameraScene;
	
	protected float threesold = 1.0f;
	
	void Start()
	{
		oldPosition = cameraScene.transform.localPosition; 
	}
	
	void Update()
	{
		Vector3 cameraPosition = cameraScene.transform.localPosition;
		if (cameraPosition != oldPosition)
		{			
			float distanceOnAxisZ = cameraPosition.y - oldPosition.y;
			float distanceOnAxisX = cameraPosition.x - oldPosition.x;
			
			cameraScene.transform.localPosition = oldPosition;
			
			if (distanceOnAxisX != 0 || distanceOnAxisZ != 0)
			{
				Vector3 actualCameraPosition = parentCameraScene.transform.position;
				Vector3 newPosition = detectLimit(actualCameraPosition, distanceOnAxisX, distanceOnAxisZ);
				
				parentCameraScene.transform.position = newPosition;
			}
		}
	}
	
	private Vector3 detectLimit(Vector3 actualPositionParentCamera, float offsetX, float offsetY)
	{
		// Example: initialPosition.x 0, range[0].x 10 and range[1].x 20 keep X within -10 to 20,
		// so 25 becomes 20.
		Vector3 newPosition = actualPositionParentCamera + new Vector3(offsetX, 0, offsetY);
		
		if (newPosition.x < (initialPosition.x - range[0].x))
		{
			newPosition.x = (initialPosition.x - range[0].x);
		}
		else if (newPosition.x > (initialPosition.x + range[1].x))
		{
			newPosition.x = (initialPosition.x + range[1].x);
		}
		if (newPosition.z < (initialPosition.z - range[0].y))
		{
			newPosition.z = (initialPosition.z - range[0].y);
		}
		else if (newPosition.z > (initialPosition.z + range[1].y))
		{
			newPosition.z = (initialPosition.z + range[1].y);
		}
	
		return newPosition;
	}
}
