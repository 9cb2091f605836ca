/*
 * Slides a menu between its starting local position and a target with a spring that ignores time
 * scale, so it also moves while the game is paused. Initialize copies strength and target from the
 * spring once. Show activates the object and springs to the target; Hide springs back and, when
 * the spring finishes, deactivates the object and calls listeners.
 */
using UnityEngine;
using System.Collections;

public class SpringMenu : MonoBehaviour
{
    public UITexture blackBackground;

    public SpringPosition springPosition;
    public MenuHidden listeners;
    public bool shouldShowOnEnable = false;

    protected bool initialized = false;
    

    public delegate void MenuHidden();
    private Vector3 initialPosition;
    public Vector3 target;

    private float strength = 10;

    /// <summary>
    /// Starts true, so Hide does nothing until Show has run once.
    /// </summary>
    private bool isHidden = true;
    public bool IsHidden
    {
        get { return isHidden; }
    }

    void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        if(!initialized)
        {
            strength = springPosition.strength;
            target = new Vector3(springPosition.target.x, springPosition.target.y, springPosition.target.z);
            initialPosition = transform.localPosition;
            initialized = true;
        }
    }

    void OnEnable()
    {
        if(shouldShowOnEnable)
        {
            Initialize();
            Show();
        }
    }

    public void Hide()
    {
        if (isHidden)
            return;

        SpringPosition sp = SpringPosition.Begin(gameObject, initialPosition, strength);
        sp.ignoreTimeScale = true;
        sp.eventReceiver = gameObject;
        // The spring calls this method name on the event receiver when it arrives, which runs
        // OnMenuHidden below.
        sp.callWhenFinished = "OnMenuHidden";
    }

    System.Collections.IEnumerator _OnMenuHidden()
    {
        yield return new WaitForSeconds(1f);
        OnMenuHidden(null);
    }

    void OnMenuHidden(SpringPosition springPosition)
    {
        isHidden = true;
        gameObject.SetActive(false);
        if (listeners != null)
            listeners();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        SpringPosition sp = SpringPosition.Begin(gameObject, target, strength);
        sp.ignoreTimeScale = true;
        // Cleared so a callback left by an earlier Hide does not hide the menu when the show
        // animation ends.
        sp.callWhenFinished = string.Empty;
        isHidden = false;
    }

    public void Toggle()
    {
        if (isHidden)
            Show();
        else
            Hide();
    }
}
