/*
 * Raycasts along the main camera's view onto the Default layer and, on a hit, sets the spring
 * target to the point that hit distance back from target along the view, then enables the spring.
 */
using UnityEngine;

public class UIMoveCameraToPoint : MonoBehaviour 
{
	public SpringPosition springPosition;
	public GameObject target;

	public void moveCamera()
	{


		if( Physics.Raycast( Camera.main.transform.position, Camera.main.transform.forward, out RaycastHit hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Default") ) )
		{
			Vector3 targetPos = target.transform.position;
			
			
			Debug.Log("CameraNewPos: " + (-Camera.main.transform.forward*hit.distance + targetPos));
			springPosition.target = -Camera.main.transform.forward*(hit.distance) + targetPos;
			
			Debug.DrawRay(targetPos, -Camera.main.transform.forward*hit.distance, Color.red, 4);
			springPosition.enabled = true;
			
			

		}
	}

}
