/*
 * Forwards a click on this object to the scene's SceneTouchManager, which is found by tag at click
 * time. Nothing happens if it isn't present.
 */
using UnityEngine;

public class ClickReceiver : MonoBehaviour 
{
    void OnClick()
    {
        GameObject sceneTouchManagerObject = GameObject.FindGameObjectWithTag("SceneTouchManager");
        if (sceneTouchManagerObject != null)
        {
            SceneTouchManager sceneTouchManager = sceneTouchManagerObject.GetComponent<SceneTouchManager>();
            if (sceneTouchManager != null)
            {
                sceneTouchManager.OnMouseDownOverObject(gameObject);
            }
        }
    }
}
