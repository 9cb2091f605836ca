using UnityEngine;

public class UILookAtCamera : MonoBehaviour
{
	// Update is called once per frame
	void LateUpdate ()
    {
        // Copies the camera's rotation instead of aiming at its position, so every object faces
        // the same way wherever it is on screen.
        transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.forward, Camera.main.transform.rotation * Vector3.up);
	}
}
