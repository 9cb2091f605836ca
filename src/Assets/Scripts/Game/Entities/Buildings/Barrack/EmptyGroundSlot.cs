/*
 * An empty building plot that, when clicked, opens the construction menu with its own list of
 * barrack types and plays an optional click sound.
 */
using UnityEngine;

public class EmptyGroundSlot : MonoBehaviour 
{
    public UIBarrackSlotMenu constructMenu;
    public TypeBarrack[] barrackTypesAvailable;
    protected AudioManager audioManager;
    public AudioClip onClickSound;
    protected bool isShowing;

	// Use this for initialization
	void Start () 
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}

    void OnClick()
    {
        // Set first so the menu knows which plot to build on.
        constructMenu.slot = this;
        ShowConstructionOptions();
        if (onClickSound != null)
        {
            audioManager.PlayFXAtPoint(onClickSound, transform.position);
        }
    }

    public void ShowConstructionOptions()
    {
        constructMenu.SetActiveMenu(gameObject, barrackTypesAvailable);
    }
}
