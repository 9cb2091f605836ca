/*
 * On enable, spaces the children evenly around an ellipse of xRadius by yRadius, starting
 * angularOffset degrees clockwise from the top.
 */
using UnityEngine;

public class UICircularMenu : MonoBehaviour 
{
	public float angularOffset = 0.0f;
	public float xRadius = 85.0f;
	public float yRadius = 85.0f;

	void OnEnable () 
    {
        ResetPositions();
    }

    protected void ResetPositions()
    {
        Vector3 position = Vector3.zero;
        float angle = angularOffset;

        Transform t;
        for (int i = 0; i < transform.childCount; ++i)
        {
            t = transform.GetChild(i);

            // With four children, offset 0 and radius 85, they land at (0,85), (85,0), (0,-85) and
            // (-85,0).
            position.x = Mathf.Sin(Mathf.Deg2Rad * angle) * xRadius;
            position.y = Mathf.Cos(Mathf.Deg2Rad * angle) * yRadius;

            angle = angle + (360.0f / transform.childCount);

            t.localPosition = position;
            t.localRotation = Quaternion.identity;
        }
    }
}
