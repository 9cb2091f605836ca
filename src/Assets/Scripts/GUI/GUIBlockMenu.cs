/*
 * Hides this menu at the end of the frame when some other menu is locked, unless the object is
 * re-enabled before then, since OnEnable sets the flag back to true.
 */
using UnityEngine;
using System.Collections;

public class GUIBlockMenu : MonoBehaviour 
{
    protected bool shouldActivateOnFrameEnd = false;

    public void LockMenu(GameObject menu)
    {
        if(gameObject != menu)
        {
            shouldActivateOnFrameEnd = false;
            StartCoroutine(DeactivateOnFrameEnd());
        }
    }

    void OnEnable()
    {
        shouldActivateOnFrameEnd = true;
    }

    IEnumerator DeactivateOnFrameEnd()
    {
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(shouldActivateOnFrameEnd);
    }
}
