/*
 * Base button with a condition and an OK action. Update re-tests the condition each frame and
 * tints the sprite white when clickable or deactivatedColor when not, leaving it alone while
 * selected. A click broadcasts OnClickInOtherButton so other buttons under the same roots
 * deactivate, then either selects this one, runs actionOk and turns the sprite green, or
 * deactivates it.
 */
using UnityEngine;

public class UIOneClickButton : MonoBehaviour
{
    public ICondition conditions;
    public IAction actionOk;

    // Sprites
    public UISprite imageSprite;
    public Color deactivatedColor = Color.gray;

	public GameObject cancelObject;

    public bool buttonSelected = false;    // State of button, that say if we clicked it
    protected bool reachCondition = false;  // State of game, that say if we can clic or not
    protected SceneTouchManager sceneTouchManager;
    protected AudioManager audioManager;
    public AudioClip soundClickButton;

	// Use this for initialization
	void Start () 
	{
        GameObject go = GameObject.FindGameObjectWithTag("SceneTouchManager");

        if (go!=null)
            sceneTouchManager = go.GetComponent<SceneTouchManager>();

        if (sceneTouchManager != null)
        {
            // Subscribed only if the touch manager exists; OnDestroy removes the same handler.
            sceneTouchManager.touchListeners += OnClickInOtherButton;
        }
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

    }

	void OnDestroy()
	{
        if (sceneTouchManager != null)
        {
            sceneTouchManager.touchListeners -= OnClickInOtherButton;
        }
		
	}
	
	protected virtual void Update () 
	{
        // No conditions means the button is always clickable.
        if (conditions == null)
        {
            reachCondition = true;
        }
        else 
        {
            reachCondition = conditions.Test();
        }
        
        if (reachCondition && !buttonSelected && imageSprite!=null)
		{
            imageSprite.color = Color.white;
		}
        else if (!buttonSelected && imageSprite !=null)
		{
			imageSprite.color = deactivatedColor;
		}
	}

    public void UpdateGraphicalState()
    {
        // Calls the virtual Update, so a subclass override runs too.
        Update();
    }
	
	protected virtual void OnClick()
	{
        NotifyOnClick();
		if (soundClickButton != null)
		{
			audioManager.PlayFXAtPoint(soundClickButton, transform.position);
		}
		if (reachCondition)
		{
            buttonSelected = true;
            actionOk.Act(null);
            ActivateButton();
		}
		else
		{
			DeactivateButton();
		}
		
		
	}
    // It notifies to the parent, because it's the panel 
    // who will send to the childs, not contrariwise
    protected virtual void NotifyOnClick()
    {
        transform.root.BroadcastMessage("OnClickInOtherButton", gameObject, SendMessageOptions.DontRequireReceiver);
        // The camera's root is messaged separately only when it differs, so buttons under a shared
        // root do not get the message twice.
        if (transform.root != Camera.main.transform.root)
            Camera.main.transform.root.BroadcastMessage("OnClickInOtherButton", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void ActivateButton()
    {
        if (imageSprite != null)
        {
            imageSprite.color = Color.green;
        }

        if (cancelObject != null)
            cancelObject.SetActive(true);
    }

    public virtual void DeactivateButton()
    {
        if (imageSprite != null)
        {
            imageSprite.color = Color.white;
        }
        if (cancelObject != null)
          cancelObject.SetActive(false);
        buttonSelected = false;
    }

    public virtual void OnClickInOtherButton(GameObject button)
    {
        // The clicked button passes itself, so it keeps its own state while the others reset.
        if (button != gameObject)
        {
            DeactivateButton();
        }
    }
}
