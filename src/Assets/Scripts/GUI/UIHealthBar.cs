/*
 * Shows a Damageable's health on a slider that faces the camera. Start subscribes to the
 * damageable's damage and death events and adds helpers that lift the bar above the model and
 * project it onto the 2D camera; OnDestroy unsubscribes and removes them. With
 * activateOnlyOnChange, the bar hides while health equals its initial value and reappears on the
 * next health update.
 */
using UnityEngine;
using System.Collections;



[RequireComponent(typeof(UISlider))]
public class UIHealthBar : MonoBehaviour 
{
    public Damageable damageable;
    public bool activateOnlyOnChange = false;
    

    protected UISlider healthSlider;
    protected UIRenderOnOrtographicCamera renderHelper;
    protected UIShowOnTop showOnTop;

    protected float invTotalHealth = 1f;
    protected float lastTotal = -1f;

	// Use this for initialization
	void Start () 
    {
        healthSlider = GetComponent<UISlider>();
        if(healthSlider == null)
        {
            UnityEngine.Debug.LogError("[UIHealthBar] No UISlider attached to object " + gameObject);
        }

        if (damageable != null)
        {
            damageable.listenersDamage += OnHealthChanged;
            damageable.listeners += OnEntityDeath;
        }

        showOnTop = gameObject.AddComponent<UIShowOnTop>();
        renderHelper = gameObject.AddComponent<UIRenderOnOrtographicCamera>();
    }

    void OnDestroy()
    {
        if (damageable != null)
        {
            damageable.listenersDamage -= OnHealthChanged;
            damageable.listeners -= OnEntityDeath;
        }
        if(renderHelper != null)
        {
            Destroy(renderHelper);
        }
        if(showOnTop != null)
        {
            Destroy(showOnTop);
        }
    }

    void OnEnable()
    {
        if (renderHelper != null)
            renderHelper.enabled = true;
    }

    void OnDisable()
    {
        if (renderHelper != null)
            renderHelper.enabled = false;
    }



	// Update is called once per frame
    void LateUpdate()
    {
        if(activateOnlyOnChange && damageable.initialHealth == damageable.health)
        {
            gameObject.SetActive(false);
            return;
        }
        // Points the bar's forward axis opposite the camera's view direction, with the camera's
        // up, keeping it parallel to the screen.
        transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.back,
                        Camera.main.transform.rotation * Vector3.up);
    }

    public void UpdateHealth(float current, float total)
    {
        // 1/total is recomputed only when total changes; e.g. total 200 gives 0.005, so current 50
        // sets the slider to 0.25. A new total of zero or less returns before the slider is
        // touched.
        if (lastTotal != total)
        {
            // If we have to update the total health, but is 0
            // there is some mistake, so don't update
            if (total <= 0f)
            {
                return;
            }
            lastTotal = total;
            invTotalHealth = 1f / total;
        }
        
        if (activateOnlyOnChange)
        {
            gameObject.SetActive(true);
        }
        
        healthSlider.sliderValue = current * invTotalHealth;
 
    }

    protected void OnEntityDeath(Damageable damaged)
    {
        UpdateHealth(damaged.health, damaged.initialHealth);
        StartCoroutine(WaitForNextFrameAndDeactivate());
    }
    
    protected void OnHealthChanged(Damageable damaged, float amount)
    {
        // At zero health the bar is hidden at end of frame instead of updated; the active check
        // matters because a coroutine cannot start on an inactive object.
        if (damaged.health <= 0f && gameObject.activeInHierarchy)
        {
            StartCoroutine(WaitForNextFrameAndDeactivate());
            return;
        }
        UpdateHealth(damaged.health, damaged.initialHealth);
    }
    
    protected System.Collections.IEnumerator WaitForNextFrameAndDeactivate()
    {
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
    }
}
