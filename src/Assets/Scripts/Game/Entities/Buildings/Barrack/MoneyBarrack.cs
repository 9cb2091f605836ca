/*
 * Adds a fixed amount of money and energy to the resource manager on a repeating timer. It shows a
 * floating banner for each nonzero amount.
 */
using UnityEngine;

public class MoneyBarrack : MonoBehaviour 
{
    protected float currentTime;
    protected UIMoneyBannerManager uiMoneyBannerManager;
    protected ResourceManager resourceManager;
    public float amountMoney = 1;
    public float amountEnergy = 1;
    public float totalTime = 2;

    void Start()
    {
        uiMoneyBannerManager = GameObject.FindGameObjectWithTag("GUIMoneyBannerManager").GetComponent<UIMoneyBannerManager>();
        resourceManager = ResourceManager.GetResourceManager();
    }

	void Update () 
    {
        // The paying frame resets the timer without adding its delta, so each payout comes on the
        // first frame after the count passes totalTime. With 2 s, payments land slightly later
        // than every 2 seconds.
        if (currentTime > totalTime)
        {
            currentTime = 0f;
            resourceManager.ChangeResources(amountMoney, amountEnergy);
            if (amountMoney != 0)
            {
                // Money and energy banners are shifted one unit apart on x so they don't overlap.
                Vector3 movedOutPositionMoney = transform.position + new Vector3(1f, 0f, 0f);
                uiMoneyBannerManager.Show(movedOutPositionMoney, amountMoney, Color.yellow, false);
            }
            if (amountEnergy != 0)
            {
                Vector3 movedOutPositionEnergy = transform.position - new Vector3(1f, 0f, 0f);
                uiMoneyBannerManager.Show(movedOutPositionEnergy, amountEnergy, Color.cyan, true);
            }
        }
        else
        {
            currentTime += Time.deltaTime;
        }
	}
}
