using UnityEngine;

/// <summary>
/// Determines whether the pause menu should be shown
/// </summary>
public class ActionShowPauseMenu : IAction 
{	
    public GameObject pauseMenu;
    public Camera cameraGUI;

    public override void Act(GameObject agent)
    {
        // Lower menus are locked before the pause menu appears and plays forward.
        cameraGUI.BroadcastMessage("LockMenu", pauseMenu, SendMessageOptions.DontRequireReceiver);
        pauseMenu.SetActive(true);
        ActiveAnimation.Play(pauseMenu.animation, AnimationOrTween.Direction.Forward);
    }
}
