/*
 * Moves the camera to a spot. Start finds the MovementCamera on the object tagged UIRoot. Act
 * moves it at speedToMove to targetTransform's current position when one is set, otherwise to the
 * fixed point.
 */
#region Using Directives


using UnityEngine;

#endregion

public class ActionMovementCamera : IAction
{

	#region - Public Properties -

	protected MovementCamera movementCamera;

	public Vector3 point;
	public Transform targetTransform;

	public float speedToMove = 30f;

	#endregion

	#region - Inherited methods as a MonoBehaviour -

	void Start()
	{
		movementCamera = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<MovementCamera>();
	}

	#endregion

	#region - Inherited methods -

	public override void Act(GameObject agent)
	{
		if ( targetTransform == null )
		{
			movementCamera.MoveCameraToPoint(point, speedToMove, true);
		}
		else
		{
			movementCamera.MoveCameraToPoint(targetTransform.position, speedToMove, true);
		}
	}

	#endregion

}
