/*
 * Places a tooltip beside a button: ConfigureToolTip moves it to the button's world position,
 * optionally keeping its own local z, and Reposition then sets one local axis to the offset on the
 * chosen side. It also repositions whenever enabled.
 */
using UnityEngine;

public class UIPlaceTooltip : MonoBehaviour 
{
	public enum PositionTooltip{ Up = 0, Right, Down, Left }
	public PositionTooltip positionTooltip;
	public float offset;
    public bool preserveOriginalZ = true;


    void OnEnable ()
	{
		Reposition ();
	}
	
	private void Reposition ()
	{
		// Up and Right set y or x to +offset, Down and Left to -offset, leaving the other axis as
		// is; e.g. offset 40 with Right sets local x to 40. Values outside the four sides fall
		// back to Left.
		switch (positionTooltip)
			{
			case UIPlaceTooltip.PositionTooltip.Up:
				Up ();
				break;
			case UIPlaceTooltip.PositionTooltip.Right:
				Right ();
				break;
			case UIPlaceTooltip.PositionTooltip.Down:
				Down ();
				break;
			case UIPlaceTooltip.PositionTooltip.Left:
				Left ();
				break;
			default:
				Left ();
				break;
			}
	}
	public void ConfigureToolTip(GameObject button)
	{
			if (button != null)
			{
            float z = transform.localPosition.z;
			transform.position = button.transform.position;
            if (preserveOriginalZ)
            {
                transform.localPosition = new Vector3(transform.localPosition.x,
                                                      transform.localPosition.y, z);
            }
			}	
		
		Reposition ();
	}

	private void Right()
	{
		transform.localPosition = 
			new Vector3(offset, transform.localPosition.y, transform.localPosition.z);
	}

	private void Up ()
	{
		transform.localPosition = 
			new Vector3(transform.localPosition.x, offset, transform.localPosition.z);
	}

	private void Left ()
	{
		transform.localPosition = 
			new Vector3(- offset, transform.localPosition.y, transform.localPosition.z);
	}

	private void Down ()
	{
		transform.localPosition = 
			new Vector3(transform.localPosition.x, -offset, transform.localPosition.z);
	}
}
