using UnityEngine;

/// <summary>
/// This action will show the levels or troop type menu.
/// This will remain inactive until it is showed by hand in a previous menu
/// </summary>
public class ActionShowLevelTroopsMenu : IAction 
{
    /// <summary>
    /// The GameObject level troops menu.
    /// You must  have assigned the gameObject with the menu that contains the options levels and types of troops
    /// </summary>
    public GameObject guiLevelsTroopsMenu;

    /// <summary>
    /// The GameObject camera GUI. The camera must be in postion to be able to see the menu we want to activate
    /// </summary>
    public GameObject cameraGUI;


    public override void Act(GameObject agent)
    {
        // The menu is activated first, so it is already active when the LockMenu receivers get it.
        // Without DontRequireReceiver, Unity reports an error if nothing handles LockMenu.
        guiLevelsTroopsMenu.SetActive(true);

        // Lock all the lower menus
        cameraGUI.BroadcastMessage("LockMenu", guiLevelsTroopsMenu);
    }
}
