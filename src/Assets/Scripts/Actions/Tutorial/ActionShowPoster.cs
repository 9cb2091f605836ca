using UnityEngine;
using System.Collections;

/// <summary>
/// Action to show a Poster
/// </summary>
public class ActionShowPoster : IAction 
{
    /// <summary>
    /// The poster to show
    /// </summary>
    public GameObject poster;
    protected GameObject cameraGUI;

    protected AudioManager audioManager;

    /// <summary>
    /// The sound used to show the poster
    /// </summary>
    public AudioClip posterSound;
    /// <summary>
    /// Makes the poster sound play at most once per component, even if Act runs again.
    /// </summary>
    protected bool soundExecuted;

    void OnEnable()
    {
        cameraGUI = GameObject.FindGameObjectWithTag("Camera2d");
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    /// <summary>
    /// Act the specified agent.
    /// This action sets the poster gameObject
    /// </summary>
    /// <param name="agent">Agent.</param>
    public override void Act(GameObject agent)
	{
		StartCoroutine(blockMenus());
	}
	
	IEnumerator blockMenus()
	{
		// We have to wait to allow other menus to finish blocking their buttons
		// If not we will block this menu near the end of execution
		yield return new WaitForEndOfFrame();
		// The broadcast goes out even when poster is null; only the activation checks for it.
		cameraGUI.BroadcastMessage("LockMenu", poster, SendMessageOptions.DontRequireReceiver);
		if(poster != null)
		{
	        poster.SetActive(true);
	    }
        // Here, we must play the sound 
        if (posterSound != null && soundExecuted == false)
        {
            audioManager.PlayFXAtPoint(posterSound, this.transform.position, 1.0f);
            soundExecuted = true;
        }

		PauseInGame.Pause();
	}
}
