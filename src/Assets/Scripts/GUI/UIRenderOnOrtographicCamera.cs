using UnityEngine;

public class UIRenderOnOrtographicCamera : MonoBehaviour 
{
    public Camera camera2DWorld;

    protected Vector3 initialPosition;

	// Use this for initialization
	void Start () 
    {
	    if(camera2DWorld == null)
        {
            camera2DWorld = GameObject.FindGameObjectWithTag("Camera2DWorld").GetComponent<Camera>();
        }
        
        // Repeats the enable step once setup is done, re-applying UIShowOnTop and recapturing the
        // base position.
        OnEnable();
	}
    
    void OnEnable()
    {
        UIShowOnTop ui = GetComponent<UIShowOnTop>();
        if(ui != null)
        {
            ui.Reposition();
        }
        // Captured after the UIShowOnTop lift, so the lift is part of the base position.
        initialPosition = transform.localPosition;

    }

    // Back to the unprojected place, which OnEnable takes again as the base
    void OnDisable()
    {
        transform.localPosition = initialPosition;
    }



	// Update is called once per frame
	void LateUpdate () 
    {
        // Resets to the base first; projecting from last frame's projected spot would drift every
        // frame.
        transform.localPosition = initialPosition;
        // Maps the point as the main camera sees it onto the same viewport spot in camera2DWorld.
        Vector3 p = Camera.main.WorldToNormalizedViewportPoint(transform.position);

        transform.position = camera2DWorld.NormalizedViewportToWorldPoint(p);
	}
}
