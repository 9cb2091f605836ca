/*
 * Keeps an on-screen shortcut for a barrack pinned inside the edges of a 2D camera's view. It
 * places the button a fixed distance from the camera, along the ray toward the barrack's clamped
 * viewport point; a click forwards to Barrack.OnClick.
 */
using UnityEngine;

public class BarrackShortcutButton : MonoBehaviour 
{
    public Barrack barrack;
    public Vector2 pixelOffset = new Vector2(35, 35);
    public Camera camera2DWorld;
    protected Vector2 offset;
    public float distance = 15f;

    void Start()
    {
        if (camera2DWorld == null)
        {
            camera2DWorld = GameObject.FindGameObjectWithTag("Camera2DWorld").GetComponent<Camera>();
        }
    }

    void OnClick()
    {
        if (barrack != null)
        {
            barrack.OnClick();
        }
    }

    void Update()
    {
        Vector3 cameraPosition = camera2DWorld.transform.position;
        // Converts the pixel margin to a viewport fraction: 35 pixels on a 1920-wide screen is
        // about 0.018.
        offset = new Vector2(pixelOffset.x / Screen.width, pixelOffset.y / Screen.height);
        Vector3 pointOnScreen = camera2DWorld.WorldToViewportPoint(barrack.transform.position);
        //Clamp position
        pointOnScreen.x = Mathf.Min(1 - offset.x, Mathf.Max(0 + offset.x, pointOnScreen.x));
        pointOnScreen.y = Mathf.Min(1 - offset.y, Mathf.Max(0 + offset.y, pointOnScreen.y));
        // A point behind the camera is mirrored in x and y, so the button moves to the opposite
        // edge.
        if (pointOnScreen.z < 0)
        {
            pointOnScreen = -pointOnScreen + Vector3.one;
        }
        //Convert pointOnScreen to world position
        Vector3 pointInWorld = camera2DWorld.ViewportToWorldPoint(pointOnScreen);
        // Places the button at distance along that direction rather than at the viewport point's
        // own depth.
        Vector3 finalPosition = cameraPosition + distance * (pointInWorld - cameraPosition).normalized;
        transform.position = finalPosition;
        
    }
}
