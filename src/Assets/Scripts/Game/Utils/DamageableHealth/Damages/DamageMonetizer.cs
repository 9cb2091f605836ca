/*
 * Pays money as its Damageable loses health in steps. It splits the health present at start into
 * numStretch equal bands, pays moneyPerStretch for each band crossed, and adds moneyFinalStrech on
 * death.
 */
using UnityEngine;

public class DamageMonetizer : MonoBehaviour {

    public int numStretch = 5;
    public int moneyPerStretch = 5;
    public int moneyFinalStrech = 100;
    public Color colorBanner = Color.yellow;
    protected int actualStretch;
    protected float sizeStretch;

    protected ResourceManager resManager;
    public Damageable damageable;
    protected UIMoneyBannerManager moneyBannerManager;

	// Use this for initialization
	void Start () 
    {
        if (damageable == null)
        {
            damageable = gameObject.GetComponentInChildren<Damageable>();
        }
        // Starts at band 1, so the first band of loss pays nothing.
        actualStretch = 1;
        sizeStretch = damageable.health / numStretch;
        damageable.listenersDamage += OnEntityDamaged;
        resManager = ResourceManager.GetResourceManager();
        moneyBannerManager = UIMoneyBannerManager.getUIMoneyBannerManager();
	}
	
    public float CalculateStretch(Damageable damageable_)
    {
        // With 100 health and 5 bands, each band is 20. Dropping to 45 gives 55 / 20 = 2.75,
        // ceiling 3, so 2 bands pay 10 and the counter moves to 3.
        float newStretch = (damageable_.initialHealth - damageable_.health) / sizeStretch;
        int stretchDiff = Mathf.CeilToInt(newStretch) - actualStretch;
        float moneyToProvide = 0f;
        if (damageable_.health <= 0f)
        {
            moneyToProvide += moneyFinalStrech;
        }
        if (stretchDiff > 0)
        {
            moneyToProvide += moneyPerStretch * stretchDiff;
            actualStretch = Mathf.CeilToInt(newStretch);
        }

        // Called on every damage event, even when the amount is zero.
        resManager.ChangeResources(moneyToProvide, 0);
        return moneyToProvide;
    }

    public void OnEntityDamaged(Damageable damageable, float amount)
    {
        float moneyToProvide = CalculateStretch(damageable);
        if (moneyToProvide != 0f)
        {
            moneyBannerManager.Show(transform.position, moneyToProvide, colorBanner, false);
        }
    }

	void OnDestroy()
	{
		if(damageable != null)
		{
			damageable.listenersDamage -= OnEntityDamaged;
		}
	}

    public void UpdateStretchs()
    {
        // Sets the counter to the last band and rescales the bands to current health. Band
        // payments resume only when the computed band exceeds numStretch.
        actualStretch = numStretch;
        sizeStretch = damageable.health / numStretch;
    }
}
